/*
 * Supplies user, password and instance strings for three targets, one nested static class each,
 * and all of them read the same three class-level constants. Every getter compares the Windows
 * domain and user name of the running process with one fixed pair, but it returns the same
 * constant on both paths, so the account never changes the result. Because all three constants are
 * null, every property here yields null. The class has no access modifier, so it is internal and
 * only this assembly can read it.
 */
using System;

namespace Draderel.Common.Database
{
    static class OverrideAccess
    {
        /// <summary>
        /// All nine getters share these constants, so changing one changes the matching property of
        /// every nested class at once.
        /// </summary>
        const string usr = null;
        const string pwd = null;
        const string svr = null;
        
        internal static class Unicorn
        {
            internal static string User
            {
                get
                {
                    // Environment.UserDomainName and Environment.UserName describe the account
                    // running the process; a match and a mismatch both return usr.
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return usr;
                    }

                    return usr;
                }
            }

            internal static string Password
            {
                get
                {
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return pwd;
                    }

                    return pwd;
                }
            }

            internal static string Instance
            {
                get
                {
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return svr;
                    }

                    return svr;
                }
            }
        }

        /// <summary>
        /// Mirrors Unicorn member for member over the same constants, so Licence.User always equals
        /// Unicorn.User.
        /// </summary>
        internal static class Licence
        {
            internal static string User
            {
                get
                {
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return usr;
                    }

                    return usr;
                }
            }

            internal static string Password
            {
                get
                {
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return pwd;
                    }

                    return pwd;
                }
            }

            internal static string Instance
            {
                get
                {
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return svr;
                    }

                    return svr;
                }
            }
        }

        /// <summary>
        /// A third copy of the same shape, whose values also equal those of Unicorn and Licence.
        /// </summary>
        internal static class Wawi
        {
            internal static string User
            {
                get
                {
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return usr;
                    }

                    return usr;
                }
            }

            internal static string Password
            {
                get
                {
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return pwd;
                    }

                    return pwd;
                }
            }

            internal static string Instance
            {
                get
                {
                    if (Environment.UserDomainName == "EXAMPLE-DOMAIN" && Environment.UserName == "dev.user")
                    {
                        return svr;
                    }

                    return svr;
                }
            }
        }
    }
}
