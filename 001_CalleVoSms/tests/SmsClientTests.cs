/*
 * Runs SmsClient against the one gateway process the class shares through GatewayFixture, covering
 * sends, status queries, inbound address registration, the inbound and receipt polls, credential
 * errors and failover to the backup URI. The gateway keeps ids, balances, registrations and
 * unacknowledged messages across tests, and xUnit does not guarantee test order, so assertions
 * pick out their own ids, addresses or source ids rather than expecting whole lists or absolute
 * values. PostInbound feeds inbound messages through the gateway's HTTP form endpoint, bypassing
 * SOAP.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading.Tasks;
using Xunit;

namespace CalleVo.Sms.Tests
{
  public class SmsClientTests : IClassFixture<GatewayFixture>
  {
    // The one account in stubs/CalleVoSmsGateway/appsettings.json
    private const String ACCOUNT_ID = "demo";
    private const String PASSWORD = "secret";

    private readonly GatewayFixture _gateway;

    public SmsClientTests(GatewayFixture gateway)
    {
      _gateway = gateway;
    }

    /// <summary>
    /// Primary and backup both point at the same gateway; the password parameter lets a test log in
    /// with a wrong one.
    /// </summary>
    private ISmsClient Client(String password = PASSWORD)
    {
      return new SmsClient(_gateway.ServiceUri, _gateway.ServiceUri) { AccountId = ACCOUNT_ID, Password = password };
    }

    // A phone sending a text to the account, through the stand-in's POST /inbound
    private int PostInbound(String source, String destination, String text)
    {
      using (var http = new HttpClient())
      {
        var form = new FormUrlEncodedContent(new Dictionary<String, String> { { "source", source }, { "destination", destination }, { "text", text } });
        var response = http.PostAsync(new Uri(_gateway.BaseUri, "inbound"), form).Result;
        // The endpoint answers with the id Gateway.Queue assigned, as plain text, so a test can
        // find its own message among ones left by other tests.
        return int.Parse(response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);
      }
    }

    [Fact]
    public void SendOneMessage()
    {
      var result = Client().Send("+15550001", "+15559999", "Hello", 7, false);

      Assert.False(result.HasError);
      Assert.Equal("OK", result.Code);
      Assert.True(result.MessageId > 0);
      // The gateway never changes the surcharge balance, so this value holds on every call, unlike
      // the message balance.
      Assert.Equal(5.00m, result.SurchargeBalance);

      // The gateway writes the balance with a point, whatever the caller's culture
      var culture = CultureInfo.CurrentCulture;
      // Under de-DE the point is a group separator, so reading the gateway's "5.00" with the
      // current culture could give 500; the finally restores the culture for later tests.
      CultureInfo.CurrentCulture = new CultureInfo("de-DE");
      try
      {
        Assert.Equal(5.00m, Client().Send("+15550001", "+15559999", "Hallo", 8, false).SurchargeBalance);
      }
      finally
      {
        CultureInfo.CurrentCulture = culture;
      }
    }

    [Fact]
    public async Task SendBatch()
    {
      var results = await Client().SendAsync(new[]
      {
        new SmsMessage { Destination = "+15550001", Source = "+15559999", Text = "One", SourceId = 1 },
        new SmsMessage { Destination = "+15550002", Source = "+15559999", Text = "Two", SourceId = 2 }
      });

      Assert.Equal(2, results.Length);
      Assert.All(results, result => Assert.False(result.HasError));
      // Both messages go in one call that the gateway handles under its lock, so no other id can
      // be issued between them, and each success takes one from the message balance.
      Assert.Equal(results[0].MessageId + 1, results[1].MessageId);
      Assert.Equal(results[0].MessageBalance - 1, results[1].MessageBalance);
    }

    [Fact]
    public void GetMessageStatus()
    {
      var client = Client();
      var ids = client.Send(new[]
      {
        new SmsMessage { Destination = "+15550001", Text = "One" },
        new SmsMessage { Destination = "+15550002", Text = "Two" }
      }).Select(result => result.MessageId).ToArray();

      var statuses = client.GetMessageStatus(ids);

      Assert.Equal(2, statuses.Length);
      // The gateway records each accepted message as DELIVERED at once, so no waiting is needed.
      Assert.All(statuses, status => Assert.Equal("DELIVERED", status.Status));
    }

    [Fact]
    public void GetInboundStatus()
    {
      var client = Client();
      // Registering first matters because the gateway reports an unregistered address as an error.
      client.RegisterInbound(new[] { "http://example.test/status" });

      var status = client.GetInboundStatus("http://example.test/status");

      Assert.False(status.HasError);
      Assert.Equal("OK", status.Code);
    }

    [Fact]
    public void RegisterInbound()
    {
      var results = Client().RegisterInbound(new[] { "http://example.test/a", "http://example.test/b" });

      Assert.Equal(2, results.Length);
      Assert.All(results, result => Assert.False(result.HasError));
    }

    [Fact]
    public void RemoveInbound()
    {
      var client = Client();
      var addresses = new[] { "http://example.test/remove1", "http://example.test/remove2" };
      client.RegisterInbound(addresses);

      var results = client.RemoveInbound(addresses);

      Assert.Equal(2, results.Length);
      Assert.All(results, result => Assert.False(result.HasError));
      Assert.True(client.GetInboundStatus(addresses[0]).HasError);
    }

    [Fact]
    public void ClearInbound()
    {
      var client = Client();
      var addresses = new[] { "http://example.test/clear1", "http://example.test/clear2" };
      client.RegisterInbound(addresses);

      // The gateway answers a clear with a single OK, so only error flags are checked, and both
      // addresses must then report as not registered.
      var results = client.ClearInbound();

      Assert.All(results, result => Assert.False(result.HasError));
      Assert.All(addresses, address => Assert.True(client.GetInboundStatus(address).HasError));
    }

    [Fact]
    public void GetInboundMessages()
    {
      int first = PostInbound("+15551111", "+15559999", "Hello, world");
      int second = PostInbound("+15552222", "+15559999", "Second");

      var messages = Client().GetInboundMessages();

      // Selecting by id matters because earlier tests may leave unacknowledged messages in the
      // same poll; the comma in the text checks it survives the comma-separated wire format.
      var message = messages.Single(m => m.Id == first);
      Assert.Equal("Hello, world", message.Text);
      Assert.Equal("+15551111", message.Source);
      Assert.Equal("+15559999", message.Destination);
      Assert.Equal("Second", messages.Single(m => m.Id == second).Text);
    }

    [Fact]
    public void GetDeliveryReceipts()
    {
      var client = Client();
      // With a receipt requested, the gateway queues a receipt with source id 42 and the numbers
      // swapped, so its Source is the destination sent to.
      client.Send("+15550003", "+15559999", "Receipt please", 42, true);

      var receipts = client.GetDeliveryReceipts();

      var receipt = receipts.Single(r => r.SourceId == 42);
      Assert.True(receipt.DeliveryReceipt);
      Assert.Equal("+15550003", receipt.Source);
      Assert.Equal("+15559999", receipt.Destination);
    }

    [Fact]
    public void MissingCredentialsThrowBeforeAnyCall()
    {
      var noAccount = new SmsClient(_gateway.ServiceUri, _gateway.ServiceUri) { Password = PASSWORD };
      var noPassword = new SmsClient(_gateway.ServiceUri, _gateway.ServiceUri) { AccountId = ACCOUNT_ID };

      Assert.Throws<AuthenticationException>(() => noAccount.Send("+15550001", "+15559999", "Hello", 1, false));
      Assert.Throws<AuthenticationException>(() => noPassword.GetInboundMessages());
    }

    [Fact]
    public void WrongPasswordComesBackAsErrors()
    {
      // A wrong password throws nothing: each call returns entries flagged HasError, and the
      // inbound poll returns one entry carrying the gateway's message.
      var client = Client("wrong");

      Assert.True(client.Send("+15550001", "+15559999", "Hello", 1, false).HasError);
      Assert.True(client.GetMessageStatus(new[] { 1 }).Single().HasError);
      Assert.True(client.GetInboundStatus("http://example.test/a").HasError);
      var inbound = client.GetInboundMessages().Single();
      Assert.True(inbound.HasError);
      Assert.Equal("Invalid account or password", inbound.ErrorMessage);
    }

    [Fact]
    public void GatewayErrorsComeBackWithTheirMessage()
    {
      var client = Client();

      var sent = client.Send(new[]
      {
        new SmsMessage { Destination = "+15550001", Text = "One" },
        new SmsMessage { Destination = "", Text = "No one" },
        new SmsMessage { Destination = "+15550002", Text = "Two" }
      });
      // An invalid message fails only its own position; results keep the order of the input.
      Assert.Equal(new[] { false, true, false }, sent.Select(result => result.HasError));
      Assert.Equal("No destination", sent[1].ErrorMessage);

      var status = client.GetMessageStatus(new[] { -5 }).Single();
      Assert.True(status.HasError);
      Assert.Equal("Unknown message id", status.ErrorMessage);

      var removed = client.RemoveInbound(new[] { "http://example.test/never" }).Single();
      Assert.True(removed.HasError);
      Assert.Equal("Address not registered", removed.ErrorMessage);
    }

    [Fact]
    public void UnknownPrimaryHostSendsThroughBackup()
    {
      // The .invalid domain never resolves, so this send succeeds only if the client retries
      // against the backup URI.
      var client = new SmsClient(new Uri("http://primary.invalid/CalleVoSMSWebService.asmx"), _gateway.ServiceUri) { AccountId = ACCOUNT_ID, Password = PASSWORD };

      var result = client.Send("+15550001", "+15559999", "Via backup", 1, false);

      Assert.False(result.HasError);
    }

    [Fact]
    public void PollsKeepMessagesAndReceiptsApartAndDoNotRepeatAcknowledged()
    {
      var client = Client();
      int inboundId = PostInbound("+15553333", "+15559999", "Apart");
      client.Send("+15550004", "+15559999", "Receipt", 77, true);

      // The gateway keeps inbound messages and receipts in one queue, so the client has to split
      // the poll by the receipt flag.
      var messages = client.GetInboundMessages();
      var receipts = client.GetDeliveryReceipts();

      Assert.All(messages, message => Assert.False(message.DeliveryReceipt));
      Assert.Contains(messages, message => message.Id == inboundId);
      Assert.All(receipts, receipt => Assert.True(receipt.DeliveryReceipt));
      var receiptId = receipts.Single(receipt => receipt.SourceId == 77).Id;

      // The gateway drops only acknowledged entries, so these asserts expect each poll to have
      // acknowledged what it returned.
      Assert.DoesNotContain(client.GetInboundMessages(), message => message.Id == inboundId);
      Assert.DoesNotContain(client.GetDeliveryReceipts(), receipt => receipt.Id == receiptId);
    }
  }
}
