/*
 * Shared shape of the flashlight and orb lights in Game1.lightSources, whose Location, Rotation,
 * Power and On are changed at run time by Game1 and Player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Authorized_Personnel_Only
{
    enum LightSourceType
    {
        flashlight = 0,
        orb = 1
    }

    interface ILightSource
    {
        LightSourceType LightType { get; }

        Vector2 Location { get; set; }

        float Brightness { get; }

        float Rotation { get; set; }

        float Power { get; set; }

        bool On { get; set; }

        void Update();
    }
}
