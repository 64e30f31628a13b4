/*
 * Checks the alpha that DarkCell.SetTransparency leaves on a single cell for given lights, where 0
 * means fully lit and 255 fully dark. Each case builds its lights with Orb or a Flashlight.
 * AlphaAt then places one cell at the point, zeroes its alpha so a dark result cannot be left over
 * from construction, and returns what SetTransparency wrote.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Authorized_Personnel_Only
{
    /// <summary>
    /// The rules by which DarkCell.SetTransparency lets the lights through.
    /// </summary>
    public class DarkCellTests
    {
        /// <summary>
        /// Builds a brightness-2 LightOrb at (x, y) and then sets its power through the interface,
        /// so each test picks the power it needs.
        /// </summary>
        static ILightSource Orb(float x, float y, float power)
        {
            ILightSource orb = new LightOrb(new Vector2(x, y), 2);
            orb.Power = power;
            return orb;
        }

        static byte AlphaAt(float x, float y, params ILightSource[] lightSources)
        {
            DarkCell cell = new DarkCell(new Vector2(x, y), 0, 0);
            cell.color.A = 0;
            cell.SetTransparency(lightSources.ToList());
            return cell.color.A;
        }

        [Fact]
        public void OrbClearsItsCoreAndFadesThroughItsRings()
        {
            // Brightness 2 reaches 200 pixels; the core is the inner 80.
            Assert.Equal(0, AlphaAt(50, 0, Orb(0, 0, 1)));
            // Half power at the core gives 255 × 0.5 = 127.5, which is expected to come out as
            // 127.
            Assert.Equal(127, AlphaAt(50, 0, Orb(0, 0, 0.5f)));

            byte innerRing = AlphaAt(105, 0, Orb(0, 0, 1));
            byte outerRing = AlphaAt(120, 0, Orb(0, 0, 1));
            byte edge = AlphaAt(190, 0, Orb(0, 0, 1));
            // Alpha must rise strictly from 105 through 120 to 190 pixels, yet stay below 255
            // inside the 200-pixel reach.
            Assert.True(innerRing < outerRing && outerRing < edge && edge < 255);
            Assert.True(AlphaAt(120, 0, Orb(0, 0, 0.5f)) > outerRing);

            // One pixel past the reach, the cell stays fully dark.
            Assert.Equal(255, AlphaAt(201, 0, Orb(0, 0, 1)));
        }

        [Fact]
        public void OverlappingLightsLetTheBrightestWin()
        {
            // The orb 120 pixels away gives a lower alpha than the one 190 away. The lower alpha
            // must win in either list order, and a third orb centred on the cell drives the alpha
            // to 0.
            ILightSource near = Orb(120, 0, 1), far = Orb(-190, 0, 1);
            byte brightest = Math.Min(AlphaAt(0, 0, near), AlphaAt(0, 0, far));

            Assert.Equal(brightest, AlphaAt(0, 0, near, far));
            Assert.Equal(brightest, AlphaAt(0, 0, far, near));
            Assert.Equal(0, AlphaAt(0, 0, far, Orb(0, 0, 1)));
        }

        [Fact]
        public void FlashlightLightsOnlyItsBeam()
        {
            // Rotation 0 points the beam along +X; brightness 3 reaches 525 pixels.
            ILightSource flashlight = new Flashlight(new Vector2(0, 0), 3);
            flashlight.Power = 1;

            // A point 100 pixels along +X lies in the beam. Points behind the source, 90 pixels
            // off the axis, or beyond 525 pixels stay dark.
            Assert.Equal(0, AlphaAt(100, 0, flashlight));
            Assert.Equal(255, AlphaAt(-50, 0, flashlight));
            Assert.Equal(255, AlphaAt(100, 90, flashlight));
            Assert.Equal(255, AlphaAt(600, 0, flashlight));
        }

        [Fact]
        public void CellsStayDarkWithNoLights()
        {
            Assert.Equal(255, AlphaAt(0, 0));
            ILightSource off = Orb(0, 0, 1);
            // An orb that is switched off counts as no light, even at full power on the cell's own
            // spot.
            off.On = false;
            Assert.Equal(255, AlphaAt(0, 0, off));
        }
    }
}
