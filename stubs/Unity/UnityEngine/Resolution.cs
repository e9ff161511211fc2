// Stand-in of the Unity engine's Resolution: a screen mode's size and refresh rate.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public RefreshRate refreshRateRatio;

        public Resolution(int width, int height, uint refreshRate)
        {
            this.width = width;
            this.height = height;
            refreshRateRatio = new RefreshRate { numerator = refreshRate, denominator = 1 };
        }
        public override string ToString() { return width + " x " + height + " @ " + refreshRateRatio + "Hz"; }
    }
}
