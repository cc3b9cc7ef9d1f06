/*
 * Posts JSON events and customer registrations to a fulfillment web API through one shared
 * HttpClient, and appends each request body, response body and caught failure to a log file under
 * the user's application data folder. Both senders serialize their request object, add the
 * X-Authorization header to the client's defaults once, then post to a path resolved against the
 * base address. SendEvent only logs the outcome, while SendRegistration turns it into a
 * RegisterResponse whose status code is 0 on success, 1 when the server rejects with a 4xx, and -1
 * otherwise.
 */
using System;
using System.Windows.Forms;
using System.Net.Http;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;

namespace core_services
{
    public class FulFillment
    {
        public class RegisterRequest
        {
            public string name { get; set; }
            public string email { get; set; }
            public string product { get; set; }
            public string reg_code { get; set; }
        }

        public class EventRequest
        {
            public string unique_id { get; set; }
            public string event_key { get; set; }
            public string param { get; set; }
            public string reg_code { get; set; }
        }

        public class FFResponse
        {
            public string message { get; set; }
            public string status { get; set; }
        }

        public class RegisterResponse
        {
            public int statusCode { get; set; }
            public string message { get; set; }
        }

        static readonly object _syncObject = new object();
        static readonly string logFilePath = Application.UserAppDataPath + "\\" + "eventlog.txt";
        static readonly string fulfillment_staging = "https://store-fulfillment-staging.example/index.php/api/v1/willmaker/";
        static readonly string fulfillment_prod = "https://store-fulfillment.example/index.php/api/v1/willmaker/";
        static readonly string auto_token = "YOUR_API_TOKEN";

        /// <summary>
        /// Built once for the type and shared by both senders. The FULFILLMENT_URL environment
        /// variable, if set, replaces the production base, and the relative paths "events" and
        /// "customers" are appended to it. A request running past 10 seconds surfaces as
        /// TaskCanceledException.
        /// </summary>
        static HttpClient sharedClient = new HttpClient()
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("FULFILLMENT_URL") ?? fulfillment_prod),
            Timeout = TimeSpan.FromSeconds(10)
        };

        public static void Log(string logMessage)
        {            
            // The lock stops concurrent sends from appending to the file at the same moment.
            lock (_syncObject)
            {
                System.IO.File.AppendAllText(logFilePath, logMessage + Environment.NewLine);
            }
        }
        
        public static async Task SendEvent(EventRequest evreq)
        {
            try
            {
                string requestBody = JsonConvert.SerializeObject(evreq);
                Log($"sending requestBody: {requestBody}");

                //  update request header
                if (!sharedClient.DefaultRequestHeaders.Contains("X-Authorization"))
                {
                    // The header lives on the shared client, so it is sent with every later
                    // request from either method. The Contains check keeps it from gaining a
                    // second value on later calls.
                    sharedClient.DefaultRequestHeaders.Add("X-Authorization", auto_token);
                }

                //  post
                try
                {
                    var response = await sharedClient.PostAsync("events", new StringContent(requestBody, Encoding.UTF8, "application/json"));
                    // Any non-2xx status throws HttpRequestException here, so the body is not read
                    // and only the exception message is logged.
                    response.EnsureSuccessStatusCode();

                    string responseBody = await response.Content.ReadAsStringAsync();
                    Log($"responseBody: {responseBody}");
                }
                catch (HttpRequestException e)
                {
                    Log($"Exception Message: {e.Message}");
                }
                catch (System.Threading.Tasks.TaskCanceledException e)
                {
                    Log($"Exception Timeout? {e.Message}");
                }
            }
            catch (System.IO.FileNotFoundException)
            {
            }
        }

        public static async Task<RegisterResponse> SendRegistration(RegisterRequest rreq)
        {
            // These defaults are returned unchanged whenever the post, the status check or the
            // parse fails, so callers always receive a response object.
            RegisterResponse rrsp = new RegisterResponse();
            rrsp.statusCode = -1;
            rrsp.message = "Please try to register again later.";

            try
            {
                string requestBody = JsonConvert.SerializeObject(rreq);
                Log($"sending requestBody: {requestBody}");

                //  update request header
                if (!sharedClient.DefaultRequestHeaders.Contains("X-Authorization"))
                {
                    sharedClient.DefaultRequestHeaders.Add("X-Authorization", auto_token);
                }

                //  post
                try
                {
                    CancellationTokenSource cts = new CancellationTokenSource();

                    // ConfigureAwait(false) lets the rest of the method resume off the caller's
                    // context. The remaining code only logs and fills rrsp.
                    HttpResponseMessage response = await sharedClient.PostAsync("customers", new
                    StringContent(requestBody, Encoding.UTF8, "application/json"), cts.Token).ConfigureAwait(false);
                    // A 4xx status is the server's rejection: it goes on to statusCode 1 with the
                    // server's message. Any other non-2xx status throws here and keeps the defaults.
                    if ((int)response.StatusCode / 100 != 4)
                        response.EnsureSuccessStatusCode();
                    string responseBody;

                    responseBody = await response.Content.ReadAsStringAsync();
                    Log($"responseBody: {responseBody}");

                    var ffrsp = JsonConvert.DeserializeObject<FFResponse>(responseBody);
                    // An empty body gives no response: the defaults stand.
                    if (ffrsp == null)
                        return rrsp;
                    // For example, a 200 gives statusCode 0, a 422 passes the 4xx check and gives
                    // 1, and a 500 throws above and leaves -1 with the retry message.
                    if (response.IsSuccessStatusCode == true)
                    {
                        rrsp.statusCode = 0;
                    }
                    else
                    {
                        rrsp.statusCode = 1;
                    }
                    // If the JSON has no "message" field, Json.NET leaves it null, and that null
                    // replaces the default text.
                    rrsp.message = ffrsp.message;
                    Log($"status code: {rrsp.statusCode}");
                }
                catch (HttpRequestException e)
                {
                    Log($"Exception Message: {e.Message}");
                }
                catch (JsonReaderException e)
                {
                    // A body that is not JSON keeps the defaults.
                    Log($"Exception Message: {e.Message}");
                }
                catch (System.Threading.Tasks.TaskCanceledException e)
                {
                    Log($"Exception Timeout? {e.Message}");
                }

            }
            catch (System.IO.FileNotFoundException)
            {
            }
            // Reached by the success path and by every caught exception alike, returning whatever
            // rrsp holds at that point.
            return rrsp;
        }

    }
}
