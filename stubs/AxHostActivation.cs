// Stand-in for what AxHost does on Windows when the control's handle is made and when it goes:
// Mono's AxHost creates no ActiveX control, so this hands it a control object and calls the
// protected members that AxHost would call.

namespace DSDLib
{
    using System.Reflection;
    using System.Windows.Forms;

    public static class AxHostActivation
    {
        private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// Sets the control that GetOcx returns, then calls AttachInterfaces and CreateSink.
        /// </summary>
        public static void Activate(AxHost host, object control)
        {
            typeof(AxHost).GetField("instance", Hidden).SetValue(host, control);
            Call(host, "AttachInterfaces");
            Call(host, "CreateSink");
        }

        /// <summary>
        /// Calls DetachSink.
        /// </summary>
        public static void Deactivate(AxHost host)
        {
            Call(host, "DetachSink");
        }

        private static void Call(AxHost host, string name)
        {
            typeof(AxHost).GetMethod(name, Hidden).Invoke(host, null);
        }
    }
}
