/*
 * Provides static null and truth checks that report through LogManager.LogError. Check only logs
 * and returns false, so the caller can carry on. Assert logs and then throws, which stops
 * execution. The int, long and object overloads treat 0 and null as failure.
 */
using System;

namespace com.bribevex.Common
{
    public class Debuger
    {
        public static bool Check(object obj, string formatStr = null, params object[] args)
        {
            if (null != obj)
            {
                return true;
            }

            if (string.IsNullOrEmpty(formatStr))
            {
                formatStr = "[Check Null] Failed!";
            }

            // The "[!!!]" prefix is added to both the default text and the caller's format string.
            LogManager.LogError("[!!!]" + formatStr, args);
            return false;
        }

        public static void Assert(bool result)
        {
            Assert(result, string.Empty);
        }

        public static void Assert(bool result, string msg, params object[] args)
        {
            if (result)
            {
                return;
            }

            // When a message is given, it is formatted with args and joined after the fixed
            // "Assert Failed! " prefix by StringUtils.LinkText.
            string message = string.IsNullOrEmpty(msg)
                ? "Assert Failed! "
                : StringUtils.LinkText("Assert Failed! ", string.Format(msg, args));

            LogManager.LogError(message);

            // The exception carries the same text, so the thrown error matches the log.
            throw new Exception(message);
        }

        public static void Assert(int result)
        {
            Assert(0 != result);
        }

        public static void Assert(long result)
        {
            Assert(0 != result);
        }

        public static void Assert(object obj)
        {
            Assert(null != obj);
        }
    }
}
