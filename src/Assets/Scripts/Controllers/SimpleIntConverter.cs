using System.Text;

namespace Assets.Scripts.Controllers
{
    public static class SimpleIntConverter
    {
        /// <summary>
        /// Splits a whole number into groups of three digits with spaces: "1234567" gives
        /// "1 234 567", "-1500" gives "-1 500".
        /// </summary>
        public static string Convert(string number)
        {
            int start = number.StartsWith("-") ? 1 : 0;
            var sb = new StringBuilder(number);
            for (int i = number.Length - 3; i > start; i -= 3)
                sb.Insert(i, ' ');
            return sb.ToString();
        }
    }
}
