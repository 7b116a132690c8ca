/*
 * Splits text at spaces into lines of roughly equal length; every word, the last included, keeps a
 * trailing space.
 */
using System;

namespace EltaZo.Libraries.Common
{
    public static class StringHelper
    {
        public static string WrapText(this string text)
        {
            var MAXLEN = 70;
            var LINECOUNT = text.Length / MAXLEN + 1;
            // For 150 characters LINECOUNT is 3 and the target is 50; a break comes once a line
            // passes it.
            MAXLEN = text.Length / LINECOUNT;

            var newText = "";
            var len = 0;
            foreach (var item in text.Split(' '))
            {
                if (len > MAXLEN)
                {
                    newText += "\n";
                    len = 0;
                }

                newText = newText + item + " ";
                len += item.Length + 1;
            }

            return newText;
        }
    }
}
