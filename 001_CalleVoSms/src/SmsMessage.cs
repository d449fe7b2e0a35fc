using System;

namespace CalleVo.Sms
{
  /// <summary>
  /// Message to be sent to a mobile phone via the calleVo network. This message should be formatted according
  /// to the selected regional messaging provider. Selecting messages greater than 160 chars may result in the 
  /// message being delievered in 153 char chunks.
  /// </summary>
  public class SmsMessage : ISmsMessage
  {
    /// <summary>
    /// The mobile phone number. This should include the country code. North American numbers should conform to the E.164 standard as well.
    /// </summary>
    public String Source { get; set; }

    /// <summary>
    /// SMS message body. Must be formatted according to the destination mobile provider.
    /// </summary>
    public String Text { get; set; }

    /// <summary>
    /// Number the message goes to. Sent in the destination array.
    /// </summary>
    public String Destination { get; set; }

    /// <summary>
    /// Sent to the gateway as 1 when true and 0 when false.
    /// </summary>
    public bool DeliveryReport { get; set; }

    /// <summary>
    /// Sent to the gateway as the product message ID.
    /// </summary>
    public int SourceId { get; set; }
  }
}
