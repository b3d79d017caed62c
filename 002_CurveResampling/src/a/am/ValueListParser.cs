using System.Collections.Generic;
using System.Globalization;
using App.Text;

namespace a.am
{
    /// <summary>
    /// Reads role texts. Each text holds four numbers, front, side, ply and tip, separated by
    /// commas, semicolons or spaces; a(), B(), b() and C() give them as four lists of one length.
    /// </summary>
    public class ValueListParser
    {
        private readonly List<double> fronts = new List<double>();
        private readonly List<double> sides = new List<double>();
        private readonly List<double> plies = new List<double>();
        private readonly List<double> tips = new List<double>();

        public bool A(List<string> roles, out string error)
        {
            error = null;
            foreach (string role in roles)
            {
                string[] parts = (role ?? string.Empty).Split(new[] { ',', ';', ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                var numbers = new double[4];
                bool valid = parts.Length == 4;
                for (int i = 0; valid && i < 4; i++)
                    valid = double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]);
                if (!valid)
                {
                    error = StringTable.GetString83();
                    return false;
                }
                fronts.Add(numbers[0]);
                sides.Add(numbers[1]);
                plies.Add(numbers[2]);
                tips.Add(numbers[3]);
            }
            return true;
        }

        public List<double> a() => fronts;
        public List<double> B() => sides;
        public List<double> b() => plies;
        public List<double> C() => tips;
    }
}
