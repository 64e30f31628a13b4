/*
 * A round light source with the same power ramp as Flashlight; DarkCell lights the cells within a
 * radius of Brightness * 100 pixels around its location.
 */
using Microsoft.Xna.Framework;

namespace Authorized_Personnel_Only{
    class LightOrb : ILightSource{
        private Vector2 location;
        private float brightness;
        private float power = 0;
        private bool on = true;

        internal LightOrb(Vector2 Placement, float Light){
            location = Placement;
            brightness = Light;
        }

        public Vector2 Location{
            get { return location; }
            set { location = value; }
        }

        public LightSourceType LightType{
            get { return LightSourceType.orb; }
        }

        public float Brightness{
            get{return brightness;}
        }

        /// <summary>
        /// Orbs have no direction: rotation always reads 0 and assigned values are discarded.
        /// </summary>
        float ILightSource.Rotation{
            get { return 0; }
            set { }
        }

        public float Power{
            get{ return power; }
            set { power = value; }
        }

        public bool On{
            get { return on; }
            set { on = value; }
        }


        /// <summary>
        /// Same ramp: +0.05 per call while on until power reaches 1, reset to 0 when off.
        /// </summary>
        public void Update(){
            if (on == true && power < 1)
                power += 0.05f;
            else if (on == false)
                power = 0;   
        }
    }
}
