/*
 * Simple character checks on a string.
 */
using System;

namespace Framework.Helper
{
    public static class StringHelper
    {
        public static bool HaveChinese(string str)
        {
            for (int i=0;i<str.Length;i++)
            {
                // Any character above 127 counts, so accented letters or symbols return true too.
                if (str[i] > 127)
                    return true;
            }
            return false;
        }

        public static bool HaveSpace(string str)
        {
            // Only the plain space character matches, not tabs.
            if (str.IndexOf(" ") >= 0)
                return true;
            return false;
        }
    }
}
