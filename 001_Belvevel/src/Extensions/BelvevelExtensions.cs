using System;
using System.Collections.Generic;
using Belvevel.Models.Security;

namespace Belvevel.Extensions
{
    public static class BelvevelExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>
        /// True when both the login and the secret are given.
        /// </summary>
        public static bool IsNotEmpty(this UserLoginInfo loginInfo)
            => !string.IsNullOrEmpty(loginInfo.Login) && !string.IsNullOrEmpty(loginInfo.Secret);
    }
}
