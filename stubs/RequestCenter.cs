// Stand-in for RequestCenter, the link to the external display (a device that is not here).
// Each request handed to the manager is written to the trace log, so a run can see what would
// have been sent.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace RequestCenter
{
    public interface IRequest
    {
        string Facility { get; set; }
        string Command { get; set; }
        Dictionary<string, object> InfoEx { get; set; }
    }

    public class Request : IRequest
    {
        public string Facility { get; set; }
        public string Command { get; set; }
        public Dictionary<string, object> InfoEx { get; set; }
    }

    public interface IRequestHandler
    {
        void HandleRequest(IRequest request);
    }

    public class RequestCenter : IRequestHandler
    {
        public static readonly RequestCenter Manager = new RequestCenter();

        public void HandleRequest(IRequest request)
        {
            string info = request.InfoEx == null ? "" : string.Join(", ", request.InfoEx.Select(pair => pair.Key + "=" + Describe(pair.Value)));
            Trace.WriteLine(string.Format("RequestCenter: {0}.{1} {2}", request.Facility, request.Command, info));
        }

        private static string Describe(object value)
        {
            object[] array = value as object[];
            return array == null ? string.Format("{0}", value) : "[" + string.Join(", ", array) + "]";
        }
    }
}
