using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Authorized_Personnel_Only{
    /// <summary>
    /// One square of the darkness grid; its alpha is recomputed every frame from the light sources,
    /// 255 being fully dark and lower values letting the scene show through.
    /// </summary>
    class DarkCell{
        internal Vector2 location;
        internal int row;
        internal int column;
        internal Color color;
        /// <summary>
        /// Scale applied to the cell texture width when drawing; the renderer uses half of width
        /// times this as the half-extent of the drawn square.
        /// </summary>
        internal float size = 0.05f;

        internal DarkCell(Vector2 Location, int Row, int Column){
            location = Location;
            row = Row;
            column = Column;
            color = Color.Black;
        }

        //Setting the transparency of the current dark cell, that being how much the cell should blend with the background to emulate the effect of a light source.
        internal void SetTransparency(List<ILightSource> lightSources){
            //Checking if there are light sources in the first place.
            if(lightSources.Count() > 0){
                // Starts opaque and only ever lowers alpha, so where lights overlap the brightest
                // contribution wins.
                byte maxTransparency = 255;
                color.A = 255;
                
                for(int a = 0; a < lightSources.Count(); a++){
                    //No transparency if the cell is within the threshold of a light orb's range.
                    if(lightSources[a].On){
                        if (lightSources[a].LightType == LightSourceType.orb){
                            // Orb reach in pixels is Brightness times 100, e.g. Brightness 2 gives
                            // a 200 pixel radius.
                            float maxDistance = lightSources[a].Brightness * 100f;
                            // Negative inside the reach: a cell 50 pixels from an orb with reach
                            // 200 gets -150.
                            float distance = Vector2.Distance(location, lightSources[a].Location) - maxDistance;
                            // Inner core is within 40% of the reach from the orb; cells there drop
                            // to the floor alpha 255 minus 255 times Power, so 0 at full power.
                            if(distance <= -maxDistance * 0.6){
                                // Power ramps from 0 to 1 after switching on, so the floor alpha
                                // falls from 255 to 0 and the light fades in.
                                maxTransparency = (byte)(255f - (255f * lightSources[a].Power));
                                if(maxTransparency < color.A)
                                    color.A = maxTransparency;
                            }
                            else if ((distance > -maxDistance * 0.6) && (distance <= (-maxDistance * 0.6) * 0.7)){
                                // The ratio is negative here, and the cast to byte of a negative
                                // value does not clamp, so the result is reset below.
                                maxTransparency = (byte)((255) * (distance / (maxDistance * 0.5)));

                                // Values above 100 are treated as fully lit before the power floor
                                // is added.
                                if (maxTransparency > 100)
                                    maxTransparency = 0;

                                // Adding the power floor can exceed 255, so it is clamped before
                                // narrowing to byte.
                                if (maxTransparency + (255f - (255f * lightSources[a].Power)) > 255f)
                                    maxTransparency = 255;
                                else
                                    maxTransparency = (byte)(maxTransparency + (255f - (255f * lightSources[a].Power)));

                                if (maxTransparency < color.A)
                                    color.A = maxTransparency;
                            }
                            else if ((distance > (-maxDistance * 0.6) * 0.7) && (distance <= 0)){
                                // Outer ring up to the edge of the reach; distance is negative
                                // here, so the ratio is added to 1 and alpha rises to 255 at the edge.
                                maxTransparency = (byte)(255 * (1 + distance / (maxDistance * 0.6)));

                                if (maxTransparency + (255f - (255f * lightSources[a].Power)) > 255f)
                                    maxTransparency = 255;
                                else
                                    maxTransparency = (byte)(maxTransparency + (255f - (255f * lightSources[a].Power)));

                                if (maxTransparency < color.A)
                                    color.A = maxTransparency;
                            }
                        }else if(lightSources[a].LightType == LightSourceType.flashlight){
                            float distanceFromFlashlight = Vector2.Distance(location, lightSources[a].Location) ;
                            // Cell must be within 1.75 times Brightness times 100 of the
                            // flashlight, and closer to the light than a point one pixel behind
                            // it, which keeps only cells in front of the beam.
                            if (distanceFromFlashlight < lightSources[a].Brightness * 100f * 1.75 && Vector2.Distance(location, lightSources[a].Location + Vector2.Transform(new Vector2(1, 0), Matrix.CreateRotationZ(lightSources[a].Rotation + MathHelper.ToRadians(180)))) > distanceFromFlashlight){
                                int angle = 90;

                                // Picks the perpendicular side that points toward the beam axis so
                                // the cell's cross line reaches it.
                                if (Vector2.Distance(location + Vector2.Transform(new Vector2(2, 0), Matrix.CreateRotationZ(lightSources[a].Rotation + MathHelper.ToRadians(angle))), lightSources[a].Location) > distanceFromFlashlight)
                                    angle = -90;

                                //Two extra made up vector locations I made which were used in the process of calculating the intersection between two lines with both having a point and an angle forming a third line.
                                Vector2 placementOne = location + Vector2.Transform(new Vector2(distanceFromFlashlight * 4, 0), Matrix.CreateRotationZ(lightSources[a].Rotation + MathHelper.ToRadians(angle)));
                                // Far end of the beam axis, Brightness times 100 pixels along
                                // Rotation.
                                Vector2 placementTwo = lightSources[a].Location + Vector2.Transform(new Vector2(lightSources[a].Brightness * 100f, 0), Matrix.CreateRotationZ(lightSources[a].Rotation));

                                //Calculating the intersection point between a theoretical line connecting the intersection to a point on the screen with a theoretical line connecting the spotlight to another theoretical point on the screen where both lines are following the same angle but have different points.
                                float A1 = placementOne.Y - location.Y;
                                float B1 = location.X - placementOne.X;
                                float C1 = A1 * location.X + B1 * location.Y;

                                float A2 = placementTwo.Y - lightSources[a].Location.Y;
                                float B2 = lightSources[a].Location.X - placementTwo.X;
                                float C2 = A2 * lightSources[a].Location.X + B2 * lightSources[a].Location.Y;

                                // Zero when the two lines are parallel; then the intersection
                                // stays at the origin and the cell is set to the floor alpha.
                                float delta = A1 * B2 - A2 * B1;

                                Vector2 intersection = new Vector2(0, 0);

                                //Prevents a crashed caused by a division by zero.
                                if (delta == 0){
                                    color.A = (byte)(255f - (255f * lightSources[a].Power));
                                }
                                else
                                    //Calculates the intersection using determinants.
                                    intersection = new Vector2((B2 * C1 - B1 * C2) / delta, (A1 * C2 - A2 * C1) / delta);

                                //Getting the distance between our current dark cell and the intersection.
                                float distanceFromIntersection = Vector2.Distance(location, intersection);

                                //Distance from our current light source to our intersection point.
                                float distanceFromIntersectionToLight = Vector2.Distance(lightSources[a].Location, intersection);

                                //Distance from our current light source to the end of its maximum reach.
                                float distanceFromSpotLightToMax = Vector2.Distance(lightSources[a].Location, placementTwo);

                                //Calculating a scaler that'll be used to scale the radius of the ring around the intersection which the dark cells disappear.
                                float expansionScaler = distanceFromIntersectionToLight / distanceFromSpotLightToMax;

                                //Calculating the radius of the ring in which the transparency of the cells is zero
                                float distanceFromIntersectionPlusFade = expansionScaler * ((lightSources[a].Brightness * 100f) / 2);

                                //If the current dark cell is within the range of the flashlight then make the cell transparent.
                                if (distanceFromIntersection < distanceFromIntersectionPlusFade - (expansionScaler * ((lightSources[a].Brightness * 100f) / 6)) && expansionScaler < 1.58f){
                                    maxTransparency = (byte)(255f - (255f * lightSources[a].Power));
                                    if (maxTransparency < color.A)
                                        color.A = maxTransparency;
                                }else
                                //If the current dark cell is within the range to fade into opaqueness.
                                if ((distanceFromIntersection > distanceFromIntersectionPlusFade - (expansionScaler * ((lightSources[a].Brightness * 100f) / 6)) && distanceFromIntersection < distanceFromIntersectionPlusFade) || (distanceFromIntersection < distanceFromIntersectionPlusFade - (expansionScaler * ((lightSources[a].Brightness * 100f) / 6)) && expansionScaler >= 1.58f)){
                                    
                                    if (expansionScaler < 1.58f || distanceFromIntersection > distanceFromIntersectionPlusFade - ((expansionScaler * (((lightSources[a].Brightness * 100f) / 6)) / 1.3f))){
                                        // The band is the third fade width out from the intersection,
                                        // so alpha rises from 0 to 255 across it.
                                        maxTransparency = (byte)(255 * (distanceFromIntersection / (expansionScaler * (((lightSources[a].Brightness * 100f) / 6))) - 2));
                                        if (maxTransparency > 250 && distanceFromIntersection < distanceFromIntersectionPlusFade - (expansionScaler * ((lightSources[a].Brightness * 100f) / 6)) / 1.3f)
                                            maxTransparency = 0;
                                        else
                                        if (expansionScaler >= 1.58f && maxTransparency < 130)
                                            maxTransparency = 100;

                                        if (maxTransparency < color.A){
                                            if (maxTransparency + (255f - (255f * lightSources[a].Power)) > 255f)
                                                color.A = 255;
                                            else
                                                color.A = (byte)(maxTransparency + (255f - (255f * lightSources[a].Power)));
                                        }
                                    }
                                    else{
                                        // Past scaler 1.58 alpha rises over the next 0.17 of
                                        // scaler to reach full darkness near 1.75, the same
                                        // cut-off as the range test.
                                        maxTransparency = (byte)(255 * ((expansionScaler - 1.58f) / .17));
                                        if (maxTransparency < color.A){
                                            if (maxTransparency + (255f - (255f * lightSources[a].Power)) > 255f)
                                                color.A = 255;
                                            else
                                                color.A = (byte)(maxTransparency + (255f - (255f * lightSources[a].Power)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }else
                color.A = 255;
        }
    }
}
