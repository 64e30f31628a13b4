/*
 * A flashlight light source whose power ramps up while it is on; DarkCell reads its location,
 * rotation, brightness and power to light a cone of cells.
 */
using Microsoft.Xna.Framework;

namespace Authorized_Personnel_Only{
    class Flashlight : ILightSource{
        private Vector2 location;
        private float brightness;
        private float rotation = 0;
        private float power = 0;
        private bool on = true;

        internal Flashlight(Vector2 Placement, float Light){
            location = Placement;
            brightness = Light;
        }

        public Vector2 Location{
            get{ return location; }
            set { location = value; }
        }

        public LightSourceType LightType {
            get { return LightSourceType.flashlight; }
        }

        public float Brightness { 
            get { return brightness; }
        }

        /// <summary>
        /// Explicit implementation, so rotation can be read or set only through an ILightSource
        /// reference.
        /// </summary>
        float ILightSource.Rotation{
            get { return rotation; }
            set { rotation = value; }
        }

        public float Power { 
            get {return power; }
            set { power = value; }
        }

        public bool On { 
            get { return on; }
            set { on = value; }
        }


        /// <summary>
        /// Power climbs 0.05 per call while on, about 20 calls from 0 to 1, and drops straight to 0
        /// when switched off.
        /// </summary>
        public void Update(){
            if (on == true && power < 1)
                power += 0.05f;
            else if (on == false)
                power = 0;   
        }
    }
}
