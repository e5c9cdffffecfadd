using Agilent.SS.Framework;
using Agilent.SS.Api;
using Agilent.SS.Application;
using System.Xml.Serialization;
using Agilent.SS.Application.Procedure;
using System.ComponentModel.Design;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Procedure that runs when an application boots up.
    /// </summary>
    public class PATestAppStartupProcedure : StartupProcedure
    {
        // Override this constructor if you need to manually fix up the app for testing. Don't forget
        // to call the base constructor too.
        public PATestAppStartupProcedure(PATestApplication app)
            : base(app)
        {
        }
    }
}
