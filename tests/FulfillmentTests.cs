/*
 * Tests FulFillment's HTTP calls against a local stub server, checking the requests the stub
 * accepted, the returned response and the event log file. Each test first notes the log's length
 * and inspects only the text written after it, since earlier tests have already appended to the
 * same file. The port is reserved once, before any call, because the client reads its base URL
 * only when it builds its shared client.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using core_services;
using Xunit;

public class FulfillmentTests
{
    // FulFillment reads FULFILLMENT_URL once, when it makes its shared client: point it at a free loopback port
    // before the first call; each test starts the stand-in there (or leaves nothing listening).
    static readonly int Port = PointAtFreePort();
    static readonly string LogFile = Application.UserAppDataPath + "\\" + "eventlog.txt";

    /// <summary>
    /// Binding to port 0 makes the OS pick a free loopback port. The listener stops at once so a
    /// stub can bind the port later, and the environment variable points the client there.
    /// </summary>
    static int PointAtFreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("FULFILLMENT_URL", $"http://127.0.0.1:{port}/api/");
        return port;
    }

    static string Log() => File.Exists(LogFile) ? File.ReadAllText(LogFile) : "";

    static FulFillment.RegisterRequest Registration(string email) =>
        new FulFillment.RegisterRequest { name = "Ann", email = email, product = "sample", reg_code = "R1" };

    [Fact]
    public async Task SendEventPostsTheEventJsonWithTheHeaderAndLogsBothBodies()
    {
        using (var stub = new FulfillmentStub(Port))
        {
            int from = Log().Length;
            await FulFillment.SendEvent(new FulFillment.EventRequest { unique_id = "m1", event_key = "app_start", param = "", reg_code = "R1" });
            const string body = "{\"unique_id\":\"m1\",\"event_key\":\"app_start\",\"param\":\"\",\"reg_code\":\"R1\"}";
            Assert.Equal(new[] { "events " + body }, stub.Accepted);
            Assert.Contains("sending requestBody: " + body, Log().Substring(from));
            Assert.Contains("responseBody: {\"message\":\"recorded app_start for m1\",\"status\":\"ok\"}", Log().Substring(from));
        }
    }

    [Fact]
    public async Task SendRegistrationReturnsZeroAndTheServersMessage()
    {
        using (var stub = new FulfillmentStub(Port))
        {
            var rsp = await FulFillment.SendRegistration(Registration("ann@example.com"));
            Assert.Equal(0, rsp.statusCode);
            Assert.Equal("registered Ann <ann@example.com> for sample", rsp.message);
            Assert.Single(stub.Accepted);
        }
    }

    [Theory]
    [InlineData(true, "400 (Bad Request)", 1, "missing email")] // the stand-in rejects the missing fields and says why
    [InlineData(false, "Connection refused", -1, "Please try to register again later.")] // nothing listens
    public async Task FailedPostsLogWhyAndRegistrationGivesTheRejectionOrTheRetryMessage(bool serverUp, string why, int status, string message)
    {
        // A null resource in a using statement is allowed and disposes nothing, so with serverUp
        // false nothing listens on the port.
        using (serverUp ? new FulfillmentStub(Port) : null)
        {
            int from = Log().Length;
            await FulFillment.SendEvent(new FulFillment.EventRequest { unique_id = "m1" });
            var rsp = await FulFillment.SendRegistration(Registration(""));
            Assert.Equal(status, rsp.statusCode);
            Assert.Equal(message, rsp.message);
            string log = Log().Substring(from);
            // Splitting on the exception prefix turns n log entries into n + 1 pieces. One entry
            // is expected with the server up; with nothing listening, both the event and the
            // registration fail and log one each.
            Assert.Equal(serverUp ? 1 : 2, log.Split(new[] { "Exception Message: " }, StringSplitOptions.None).Length - 1);
            Assert.Contains(why, log);
        }
    }
}
