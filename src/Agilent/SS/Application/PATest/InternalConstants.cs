/*
 * Holds the version string that PATestApplication reports as its Version.
 */
namespace Agilent.SS.Application.PATest
{
    internal class InternalConstants
    {
        public const string Version = "2.0.1.0";
    }
}
