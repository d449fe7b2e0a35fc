using System;

namespace CalleVo.Sms
{
  /// <summary>
  /// Represents a message to be sent to a destination GSM mobile phone
  /// </summary>
  public interface ISmsMessage
  {
    /// <summary>
    /// One outgoing message. SmsClient sends SourceId as the gateway's product message ID.
    /// </summary>
    String Source { get; set;  }

    String Text { get; set; }

    String Destination { get; set; }

    bool DeliveryReport { get; set; }

    int SourceId { get; set; }
  }
}
