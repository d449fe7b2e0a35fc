/*
 * Implements the SMS client by wrapping each gateway SOAP call in ProcessInternal. ProcessInternal
 * checks the credentials, opens a fresh client for one call, and falls back once to the backup
 * address when the primary endpoint cannot be found. Every call sends AccountId and Password
 * through EncryptString and turns the reply string into typed results with the FromResultString
 * parsers. Each Async method runs its synchronous twin on a task from Task.Factory.StartNew. The
 * two inbound-polling methods share one gateway fetch, keep only their own kind of record and
 * acknowledge those records.
 */
using CalleVo.Sms.CalleVoSmsWS;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Authentication;

namespace CalleVo.Sms
{
  public class SmsClient : ISmsClient
  {
    /// <summary>
    /// Primary and backup gateway addresses used by the parameterless constructor.
    /// </summary>
    private const String CALLEVO_HTTP_SERVICE_URL = "https://smswebservice1.gateway.example/CalleVoSMSWebService.asmx";
    private const String CALLEVO_BACKUP_HTTP_SERVICE_URL = "https://smswebservice2.gateway.example/CalleVoSMSWebService.asmx";
    /// <summary>
    /// Sent as the source tag of every outgoing message.
    /// </summary>
    private const String APPLICATION_ID = ".NET Wrapper";

    private readonly Uri _serviceUri;
    private readonly Uri _backupUri;

    public String AccountId { get; set; }

    /// <summary>
    /// Write-only from outside the class; it is read only when building requests.
    /// </summary>
    public String Password { private get; set; }

    /// <summary>
    ///  SMS client to be used for sending messages and applcaition management
    /// </summary>
    public SmsClient() : this(new Uri(CALLEVO_HTTP_SERVICE_URL), new Uri(CALLEVO_BACKUP_HTTP_SERVICE_URL))
    {
    }

    /// <summary>
    /// SMS client using a custom uri to host the web service connections. This client can be instanciated with a backup web address in the case
    /// of a primary failure at the calleVo data center. 
    /// </summary>
    /// <param name="serviceUri"></param>
    /// <param name="backupUri"></param>
    public SmsClient(Uri serviceUri, Uri backupUri)
    {
      _serviceUri = serviceUri;
      _backupUri = backupUri;
    }

    public SendResult Send(String destination, String source, String message, int sourceId, bool deliveryReceipt)
    {
      var msgs = new SmsMessage[] { new SmsMessage { Destination = destination, DeliveryReport = deliveryReceipt, Source = source, SourceId = sourceId, Text = message } };
      // Wraps the arguments in a one-element batch; First throws InvalidOperationException if the
      // reply parses to no results.
      return Send(msgs).First();
    }

    public Task<SendResult> SendAsync(String destination, String source, String message, int sourceId, bool deliveryReceipt)
    {
      // Runs the synchronous Send on a task; its exceptions surface when the task is awaited.
      return Task.Factory.StartNew<SendResult>(() => Send(destination, source, message, sourceId, deliveryReceipt));
    }

    public SendResult[] Send(SmsMessage[] messages)
    {
      return this.ProcessInternal(_serviceUri, (client) =>
      {
        // The gateway takes parallel arrays, so the i-th entry of each array describes
        // messages[i]; DeliveryReport is sent as 1 or 0.
        var resultStr = client.SendMessages(true, EncryptString(AccountId), EncryptString(Password),
          messages.Select(message => APPLICATION_ID).ToArray(), messages.Select(message => message.Source).ToArray(),
          messages.Select(message => (message.DeliveryReport) ? 1 : 0).ToArray(), messages.Select(message => message.SourceId).ToArray(),
          messages.Select(message => message.Destination).ToArray(), messages.Select(message => message.Text).ToArray());

        return SendResult.FromResultString(resultStr).ToArray();
      });
    }

    public Task<SendResult[]> SendAsync(SmsMessage[] messages)
    {
      return Task.Factory.StartNew<SendResult[]>(() => Send(messages));
    }

    public StatusResult[] GetMessageStatus(int[] messages)
    {
      return this.ProcessInternal(_serviceUri, (client) =>
      {
        var result = client.GetMessageStatus(true, EncryptString(AccountId), EncryptString(Password), messages);

        return StatusResult.FromResultString(result).ToArray();
      });
    }

    public Task<StatusResult[]> GetMessageStatusAsync(int[] messages)
    {
      return Task.Factory.StartNew<StatusResult[]>(() => GetMessageStatus(messages));
    }

    public Result GetInboundStatus(String address)
    {
      return this.ProcessInternal<Result>(_serviceUri, (client) =>
      {
        var result = client.GetURLStatus(true, EncryptString(AccountId), EncryptString(Password), address);
        // Only the first parsed result is returned, or null when every comma-separated entry of
        // the reply is blank.
        return Result.FromResultString(result).FirstOrDefault();
      });
    }

    public Task<Result> GetInboundStatusAsync(String address)
    {
      return Task.Factory.StartNew<Result>(() => GetInboundStatus(address));
    }

    public Result[] RegisterInbound(String[] addresses)
    {
      return this.ProcessInternal<Result[]>(_serviceUri, (client) =>
      {
        var result = client.RegisterForInbound(true, EncryptString(AccountId), EncryptString(Password), addresses);
        // Returns one Result per non-blank comma-separated entry of the reply, which need not
        // match the number of addresses.
        return Result.FromResultString(result);
      });
    }

    public Task<Result[]> RegisterInboundAsync(String[] addresses)
    {
      return Task.Factory.StartNew<Result[]>(() => RegisterInbound(addresses));
    }

    public Result[] RemoveInbound(String[] addresses)
    {
      return this.ProcessInternal<Result[]>(_serviceUri, (client) =>
      {
        var result = client.UnregisterInboundAddress(true, EncryptString(AccountId), EncryptString(Password), addresses);
        return Result.FromResultString(result);
      });
    }

    public Task<Result[]> RemoveInboundAsync(String[] addresses)
    {
      return Task.Factory.StartNew<Result[]>(() => RemoveInbound(addresses));
    }

    public Result[] ClearInbound()
    {
      return this.ProcessInternal<Result[]>(_serviceUri, (client) =>
      {
        var result = client.ResetInboundCallbacks(true, EncryptString(AccountId), EncryptString(Password));
        return Result.FromResultString(result);
      });
    }

    public Task<Result[]> ClearInboundAsync()
    {
      return Task.Factory.StartNew<Result[]>(() => ClearInbound());
    }

    public InboundMessageResult[] GetInboundMessages()
    {
      return this.ProcessInternal<InboundMessageResult[]>(_serviceUri, (client) =>
      {
        var result = client.GetNextInboundMessages(true, EncryptString(AccountId), EncryptString(Password));
        // The same fetch also returns delivery receipts; they are filtered out here and this call
        // does not acknowledge them.
        var messages = InboundMessageResult.FromResultString(result).Where(message => !message.DeliveryReceipt).ToArray();

        // Skips the acknowledgement call when nothing of this kind arrived.
        if (messages.Length > 0)
        {
          // Auto acknowledge these messages to 'unlock' this batch from future fetches
          AcknowledgeMessages(messages.Select(message => message.Id));
        }

        return messages;
      });
    }

    public Task<InboundMessageResult[]> GetInboundMessagesAsync()
    {
      return Task.Factory.StartNew<InboundMessageResult[]>(() => GetInboundMessages());
    }

    public InboundMessageResult[] GetDeliveryReceipts()
    {
      return this.ProcessInternal<InboundMessageResult[]>(_serviceUri, (client) =>
      {
        var result = client.GetNextInboundMessages(true, EncryptString(AccountId), EncryptString(Password));
        // Mirrors GetInboundMessages but keeps only delivery receipts; plain messages in the fetch
        // are not acknowledged here.
        var deliveryReceipts = InboundMessageResult.FromResultString(result).Where(message => message.DeliveryReceipt).ToArray();

        if (deliveryReceipts.Length > 0)
        {
          // Auto acknowledge these messages to 'unlock' this batch from future fetches
          AcknowledgeMessages(deliveryReceipts.Select(receipt => receipt.Id));
        }

        return deliveryReceipts;
      });
    }

    public Task<InboundMessageResult[]> GetDeliveryReceiptsAsync()
    {
      return Task.Factory.StartNew<InboundMessageResult[]>(() => GetDeliveryReceipts());
    }

    #region Private helpers

    /// <summary>
    /// Acknowledges by id through its own ProcessInternal call, so a second client is opened while
    /// the caller's client is still in use; both callers discard the returned results.
    /// </summary>
    private IEnumerable<Result> AcknowledgeMessages(IEnumerable<int> messageIds)
    {
      return this.ProcessInternal<Result[]>(_serviceUri, (client) =>
      {
        var result = client.AckMessages(true, EncryptString(AccountId), EncryptString(Password), messageIds.ToArray());
        return Result.FromResultString(result);
      });
    }

    private TResult ProcessInternal<TResult>(Uri destination, Func<CalleVoSMSWebServiceSoapClient, TResult> operation)
    {
      // Only a whitespace AccountId is rejected; a Password made of spaces passes, because it is
      // checked with IsNullOrEmpty.
      if (String.IsNullOrWhiteSpace(AccountId) || String.IsNullOrEmpty(Password))
        throw new AuthenticationException("Invalid AccountId or Password provided");

      TResult result = default(TResult);

      // HTTPS addresses get transport security; any other scheme gets none.
      using (var client = new CalleVoSMSWebServiceSoapClient(new BasicHttpBinding(destination.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None), new EndpointAddress(destination)))
      {
        bool useBackup = false;
        try
        {
          result = operation(client);
        }
        catch (EndpointNotFoundException)
        {
          // Uri's == operator compares the addresses, so a failure on the backup is rethrown
          // instead of being retried again.
          if (destination != _backupUri)
            useBackup = true;
          else
            throw;
        }
        finally
        {
          // The retry runs from finally, after the catch, with a new client for the backup
          // address; any other exception leaves useBackup false and propagates.
          if (useBackup)
            result = ProcessInternal<TResult>(_backupUri, operation);
        }
      }

      return result;
    }

    /// <summary>
    /// Shifts every UTF-16 code unit up by one, so "abc" becomes "bcd". ProcessInternal's
    /// credential check runs first, so no null reaches this method from there.
    /// </summary>
    private static string EncryptString(string input)
    {
      var chars = input.ToCharArray();
      var outputChars = new char[chars.Length];

      for (int i = 0; i < input.Length; i++)
      {
        outputChars[i] = (char)(chars[i]+1);
      }

      return new string(outputChars);
    }

    #endregion
  }
}
