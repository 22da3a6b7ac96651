/*
 * Runs ServiceHelper.QueryStatus against a proxied lighting service that answers with fixed XML
 * under a German culture. It checks that the LED's hue, saturation, lightness, second hue, color
 * and flag come out as written, and that the sync entry is marked.
 */
extern alias AuraDll;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Threading;
using Xunit;
using AuraDll::AURA.AURA_Model;

// The lighting service's status as QueryStatus reads it into the page's LED list; the service
// itself answers from a fixed status text here.
public class ServiceHelperTests
{
    // The service's COM interface, answered by a proxy: the status query returns the text given.
    class LightingService : RealProxy
    {
        readonly string status;

        public LightingService(Type mediator, string status) : base(mediator)
        {
            this.status = status;
        }

        /// <summary>
        /// Only the status getter returns the text; every other call returns an empty string with
        /// no out arguments.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            return new ReturnMessage(call.MethodName == "get_QueryAllDeviceStatus" ? status : "", null, 0, call.LogicalCallContext, call);
        }
    }

    const string Status =
        "<root><connecteddevice key=\"Desktop\">0</connecteddevice><ingroupdevice key=\"Desktop\"/>" +
        "<device key=\"Group\"><led key=\"Mb : Led 1\"><color>255</color><hue>12.5</hue><saturation>0.75</saturation>" +
        "<lightness>0.5</lightness><hue2>200.25</hue2><speed>2</speed><direction>1</direction><hashue2>1</hashue2></led></device></root>";

    [Fact]
    public void QueryStatusReadsTheServiceNumbersUnderACommaDecimalLocale()
    {
        // GetUninitializedObject runs no constructor, so the fields start at their defaults and
        // the test fills ctrl, SyncList and DevList by hand.
        ServiceHelper helper = (ServiceHelper)FormatterServices.GetUninitializedObject(typeof(ServiceHelper));
        FieldInfo ctrl = typeof(ServiceHelper).GetField("ctrl", BindingFlags.NonPublic | BindingFlags.Instance);
        // The proxy is built for the private field's own type, so the transparent proxy can be
        // stored in it.
        ctrl.SetValue(helper, new LightingService(ctrl.FieldType, Status).GetTransparentProxy());
        helper.SyncList = new List<ServiceHelper.SyncInfo>();
        DeviceDetail led = new DeviceDetail { id = "Mb : Led 1" };
        helper.DevList = new List<DeviceDetail> { led };
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // de-DE writes decimals with a comma, so culture-sensitive parsing would misread 12.5. The
        // old culture is put back in finally so later code on this thread is unaffected.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.True(helper.QueryStatus());
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }

        Assert.Equal(12.5, led.hue);
        Assert.Equal(0.75, led.saturation);
        Assert.Equal(0.5, led.lightness);
        Assert.Equal(200.25, led.hue2);
        Assert.Equal(255, led.color);
        Assert.True(led.hashue2);
        // QueryStatus leaves an entry in the initially empty SyncList and marks it synced.
        Assert.True(helper.SyncList[0].synced);
    }
}
