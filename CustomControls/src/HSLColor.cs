/*
 * Holds a colour as hue, saturation and luminosity fractions from 0 to 1, read from Color's own
 * hue, saturation and brightness methods. It exposes luminosity on the 240 scale and converts back
 * to an RGB Color implicitly with the standard HSL formula.
 */
using System;
using System.Drawing;

namespace CustomControls
{
    /// <summary>
    /// A colour as hue, saturation and luminosity, each on the 0 to 240 scale of the Windows colour
    /// dialog; values set outside the scale are clamped.
    /// </summary>
    public class HSLColor
    {
        private const double Scale = 240.0;
        private double FHue;
        private double FSaturation;
        private double FLuminosity;

        public HSLColor(Color color)
        {
            FHue = color.GetHue() / 360.0;
            FSaturation = color.GetSaturation();
            FLuminosity = color.GetBrightness();
        }

        public double Luminosity
        {
            get { return FLuminosity * Scale; }
            // The value is scaled, then clamped: setting 300 stores 1.25, which is clamped to 1,
            // so the getter returns 240.
            set { FLuminosity = Clamp(value / Scale); }
        }

        private static double Clamp(double value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }

        public static implicit operator Color(HSLColor hsl)
        {
            // With zero saturation every channel equals luminosity, which gives a grey.
            double r = hsl.FLuminosity, g = r, b = r;
            if (hsl.FSaturation > 0)
            {
                // For L=0.25 and S=0.5, q is 0.375 and p is 0.125, so hue 0 gives red 0.375 and
                // green and blue 0.125.
                double q = hsl.FLuminosity < 0.5 ? hsl.FLuminosity * (1 + hsl.FSaturation)
                    : hsl.FLuminosity + hsl.FSaturation - hsl.FLuminosity * hsl.FSaturation;
                double p = 2 * hsl.FLuminosity - q;
                r = HueToRgb(p, q, hsl.FHue + 1.0 / 3);
                g = HueToRgb(p, q, hsl.FHue);
                b = HueToRgb(p, q, hsl.FHue - 1.0 / 3);
            }
            return Color.FromArgb((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
        }

        private static double HueToRgb(double p, double q, double t)
        {
            // The ±1/3 hue offsets leave t between -1/3 and 4/3, so one wrap brings it back into
            // 0..1.
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6) return p + (q - p) * 6 * t;
            if (t < 0.5) return q;
            if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
            return p;
        }
    }
}
