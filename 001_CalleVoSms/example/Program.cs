using System;
using System.Linq;

namespace CalleVo.Sms.Example
{
  /// <summary>
  /// Sends one message with a delivery receipt requested, then shows its status and the delivery receipts.
  /// Arguments: service URL, account id, password, destination number, text.
  /// </summary>
  internal class Program
  {
    private static int Main(String[] args)
    {
      if (args.Length != 5)
      {
        Console.Error.WriteLine("usage: CalleVo.Sms.Example <service url> <account id> <password> <destination> <text>");
        return 2;
      }

      var serviceUri = new Uri(args[0]);
      ISmsClient client = new SmsClient(serviceUri, serviceUri) { AccountId = args[1], Password = args[2] };

      var sent = client.Send(args[3], null, args[4], 1, true);
      if (sent.HasError)
      {
        Console.WriteLine("Send: {0} {1}", sent.Code, sent.ErrorMessage);
        return 1;
      }
      Console.WriteLine("Send: {0} message id {1}, balance {2}", sent.Code, sent.MessageId, sent.MessageBalance);

      var status = client.GetMessageStatus(new[] { sent.MessageId }).First();
      Console.WriteLine("Status: {0} {1}", status.Code, status.HasError ? status.ErrorMessage : status.Status);

      foreach (var receipt in client.GetDeliveryReceipts())
        Console.WriteLine("Receipt {0}: {1} from {2}, source id {3}", receipt.Id, receipt.Text, receipt.Source, receipt.SourceId);

      return 0;
    }
  }
}
