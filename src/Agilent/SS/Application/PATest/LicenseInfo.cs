/*
 * Supplies the application's license settings as one lazily created instance. The constructor sets
 * the enable-only and subscription-based expressions on the base class. License counting hands the
 * private key pattern to the base counter.
 */
using Agilent.SS.Application;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// License Manager class
    /// </summary>
    internal sealed class LicenseInfo : ApplicationLicenseInfo
    {
        // License key uses regular expression. 
        [System.Reflection.Obfuscation(Feature = "stringencryption", StripAfterObfuscation = true)] // StripAfterObfuscation means only do the string encryption in obfuscation
        private const string c_licKey = "^(N7614B-)G..$";

        #region Static Singleton Factory Members
        private static LicenseInfo s_info;
        internal static LicenseInfo Instance
        {
            get
            {
                // Built on the first read of Instance and reused on every later read.
                if (s_info == null)
                {
                    s_info = new LicenseInfo();
                }

                return s_info;
            }
        }
        #endregion

        #region Base Overrides
        protected override int GetLicenseCount()
        {
            // Counts licenses by passing the c_licKey regular expression to the base overload.
            return base.GetLicenseCount(c_licKey);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private LicenseInfo()
        {
            base.EnableOnlyLicenseExpression = @"N7699A-D##|N7614EMBC-TRL";
            base.SubscriptionBasedLicenseExpression = "(N7614B-???&N7614EMIC)|N7614EMBC";
        }
        #endregion
    }
}
