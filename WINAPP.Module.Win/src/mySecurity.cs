/*
 * Turns a string of three-digit decimal groups back into text: group i minus the ASCII code of key
 * character i mod 10 gives one character.
 */
using System;
using System.Text;

namespace WINAPP.Module.Win {
    class mySecurity {
        public string decryptIT(string sKey, string encryptedtext) {
            string mypublickey = sKey + "12345678901234567890123456789012";

            // The group count is the length divided by three, rounded down; a length of 31 gives
            // ten groups, and the last digit is ignored.
            double m2 = (double)encryptedtext.Length / 3;
            short m = (short)Math.Floor(m2);

            string text = "";
            for (int i = 0; i < m; i++) {
                var testloop = Convert.ToInt16(encryptedtext.Substring(i, 3));

                var k2 = (double)i % 10;
                short k = (short)Math.Floor(k2);

                var cc2 = mypublickey.Substring(k, 1);

                int latcounter = i * 3;

                Int16 cc = Convert.ToInt16(encryptedtext.Substring(latcounter, 3));
                byte[] m_Key = System.Text.Encoding.ASCII.GetBytes(mypublickey.Substring(0, 32));

                int b;
                // Example: with a key whose character here is A (code 65), group 137 gives 72, the
                // character H.
                b = cc - m_Key[k];

                text = text + (char)b;

            }


            return text;
        }
    }
}
