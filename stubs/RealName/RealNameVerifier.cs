// Stand-in for the real-name verification service (the sign-in service that checks a player's name and Chinese ID number): no network; it checks only the form of the ID number (18 characters, 17 digits and a final digit or X, the GB 11643 check digit) and answers through the callback at once.
using System;

namespace RealName
{
    public static class RealNameVerifier
    {
        /// <summary>Weights of the first 17 digits for the check digit (GB 11643-1999).</summary>
        static readonly int[] s_Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };

        /// <summary>The check character for each remainder of the weighted sum modulo 11.</summary>
        const string CheckCharacters = "10X98765432";

        /// <summary>Verifies a name and ID number; the callback gets true when the ID number has the right form.</summary>
        public static void Verify(string name, string idNumber, Action<bool> callback)
        {
            callback?.Invoke(IsWellFormed(idNumber));
        }

        /// <summary>18 characters, 17 digits and a digit or X (either case) that equals the check character.</summary>
        public static bool IsWellFormed(string idNumber)
        {
            if (idNumber == null || idNumber.Length != 18)
                return false;

            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                char c = idNumber[i];
                if (c < '0' || c > '9')
                    return false;
                sum += (c - '0') * s_Weights[i];
            }

            char last = char.ToUpperInvariant(idNumber[17]);
            if ((last < '0' || last > '9') && last != 'X')
                return false;
            return last == CheckCharacters[sum % 11];
        }
    }
}
