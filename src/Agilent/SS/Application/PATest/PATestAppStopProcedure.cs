namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Your implementation of the stop behavior of PATest.
    /// </summary>
    public class PATestAppStopProcedure : StopProcedure
    {
        public PATestAppStopProcedure(PATestApplication app)
            : base(app)
        {
        }

        protected override void DoTask(params object[] taskArgs)
        {
        }
    }
}
