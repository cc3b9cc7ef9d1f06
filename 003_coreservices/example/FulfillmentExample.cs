// Sends one usage event and one registration through FulFillment to the server named by
// FULFILLMENT_URL (e.g. the stand-in in stubs/fulfillment) and prints the RegisterResponse.
using System;
using core_services;

static class FulfillmentExample
{
    static int Main()
    {
        if (Environment.GetEnvironmentVariable("FULFILLMENT_URL") == null)
        {
            Console.Error.WriteLine("set FULFILLMENT_URL, e.g. http://127.0.0.1:8085/api/");
            return 1;
        }
        FulFillment.SendEvent(new FulFillment.EventRequest { unique_id = "machine-1", event_key = "app_start", param = "", reg_code = "ABC-123" }).Wait();
        var rsp = FulFillment.SendRegistration(new FulFillment.RegisterRequest { name = "Ann Lee", email = "ann@example.com", product = "sample", reg_code = "ABC-123" }).Result;
        Console.WriteLine($"statusCode {rsp.statusCode}, message {rsp.message}");
        return 0;
    }
}
