using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalleVo.Sms
{
  /// <summary>
  /// Success sets the numeric fields and leaves ErrorMessage null. Failure sets only Code and
  /// ErrorMessage.
  /// </summary>
  public class SendResult : IResult
  {
    /// <summary>
    /// Code associated to the result. Typically using the error code header - -OK
    /// </summary>
    public String Code { get; private set; }

    /// <summary>
    /// ID of the calleVo assigned message. This value is only set for valid calleVo accounts
    /// with sufficient message credit and set with "OK-" prefix
    /// </summary>
    public int MessageId { get; private set; }

    /// <summary>
    /// Number of messages that can be sent from the calleVo account. Only set for "OK-" results
    /// </summary>
    public int MessageBalance { get; private set; }

    /// <summary>
    /// Pending queued messages. Only set for "OK-" results
    /// </summary>
    public int PendingMessages { get; private set; }

    /// <summary>
    /// Message surcharge balance, in US dollars, currently on the account. Only set for "OK-" results
    /// </summary>
    public decimal SurchargeBalance { get; private set; }

    /// <summary>
    /// String message including rejection codes. ex: "ERR- Invalid message ID error"
    /// </summary>
    public String ErrorMessage { get; private set; }

    /// <summary>
    /// Indicates the result set is an error
    /// </summary>
    public bool HasError { get { return !String.IsNullOrWhiteSpace(ErrorMessage); } }

    private SendResult(String code, int messageId, int messageBalance, int pendingMessages, decimal surchargeBalance)
    {
      Code = code;
      MessageId = messageId;
      MessageBalance = messageBalance;
      PendingMessages = pendingMessages;
      SurchargeBalance = surchargeBalance;
    }

    private SendResult(String code, String errorMessage)
    {
      Code = code;
      ErrorMessage = errorMessage;
    }

    /// <summary>
    /// Converts the SMS service result string and parses it out discreet objects.
    /// </summary>
    /// <param name="input">The application services result string</param>
    /// <returns>Strongly typed calleVo result enumeration</returns>
    internal static IEnumerable<SendResult> FromResultString(String input)
    {
      var returnVal = new List<SendResult>();
      if (String.IsNullOrWhiteSpace(input))
        return returnVal;

      // Each message's result is separated by ",,". Blank pieces are skipped, so an empty reply
      // yields no results.
      string[] messages = input.Split(new[] { ",," }, StringSplitOptions.None);
      foreach (var messageResult in messages.Where(message => !String.IsNullOrWhiteSpace(message)))
      {
        var parts = messageResult.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

        // For example, "OK-101,500,2,12.50" gives MessageId 101, MessageBalance 500,
        // PendingMessages 2 and SurchargeBalance 12.50.
        if (parts[0].Equals("OK", StringComparison.InvariantCultureIgnoreCase))
        {
          string[] content = parts[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

          int id;
          if (!Int32.TryParse(content[0], out id))
            throw new System.InvalidOperationException("Parsing failed. Unable to get message id");

          int messageBalance;
          if (!Int32.TryParse(content[1], out messageBalance))
            throw new System.InvalidOperationException("Parsing failed. Unable to get message balance");
          int pendingMessageCount;
          if (!Int32.TryParse(content[2], out pendingMessageCount))
            throw new System.InvalidOperationException("Parsing failed. Unable to get pending message count");
          decimal surchargeBalance;
          // Invariant culture means '.' is always the decimal point, whatever the local culture.
          if (!decimal.TryParse(content[3], NumberStyles.Number, CultureInfo.InvariantCulture, out surchargeBalance))
            throw new System.InvalidOperationException("Parsing failed. Unable to get surcharge balance");

          returnVal.Add(new SendResult(parts[0], id, messageBalance, pendingMessageCount, surchargeBalance));
        }
        else
          returnVal.Add(new SendResult(parts[0], parts.ElementAtOrDefault(1) ?? parts[0]));
      }

      return returnVal.ToArray();
    }
  }
}
