namespace App.Native;

public static class Geometry
{
    /// <summary>Which offset layers are built: both sides, outward (EM) or inward (Em).</summary>
    public enum ProcessMode { Both, EM, Em }

    /// <summary>A weight with the range it is read against: EW..EX, and Ew the weight itself.</summary>
    public class WeightSample
    {
        public double Ew;
        public double EW;
        public double EX;
    }
}
