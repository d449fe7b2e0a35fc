using System;
using System.Linq;
using System.Threading.Tasks;

namespace CalleVo.Sms
{
  /// <summary>
  /// Represents an calleVo HTTP SMS client.
  /// </summary>
  public interface ISmsClient
  {
    /// <summary>
    /// In SmsClient this is shift-encoded and sent with every call. A null, empty or whitespace
    /// value makes each call throw AuthenticationException before any request is opened.
    /// </summary>
    String AccountId { get; set; }

    /// <summary>
    /// The interface has no getter, so callers can set the password but never read it back.
    /// SmsClient reads it only to shift-encode it for each request. A null or empty value throws
    /// AuthenticationException on every call, but a whitespace-only value is not rejected, unlike
    /// AccountId.
    /// </summary>
    String Password { set; }

    /// <summary>
    /// Send a single message through the calleVo SMS gateway to a mobile device.
    /// </summary>
    /// <param name="destination">The number to send from. Should include the country code, and is typically the short code associated to the account.</param>
    /// <param name="source">The number to send to. This should include the country code</param>
    /// <param name="message">The message text. Should be formatted according to the destination mobile provider</param>
    /// <param name="sourceId">Local messaging identifier that can be used to relate the message back to the source event. This identifier is often times sent with the message delivery reciept as an opaque value.</param>
    /// <param name="deliveryReceipt">Request message delivred notification when complete/failed </param>
    /// <returns>Strongly typed result set about the success of the messsage</returns>
    /// <exception cref="ArgumentNullException">Occurs when the destination or message is null or empty</exception>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    SendResult Send(String destination, String source, String message, int sourceId, bool deliveryReceipt);

    /// <summary>
    /// Send a single message through the calleVo SMS gateway to a mobile device.
    /// </summary>
    /// <param name="destination">The number to send from. Should include the country code, and is typically the short code associated to the account.</param>
    /// <param name="source">The number to send to. This should include the country code</param>
    /// <param name="message">The message text. Should be formatted according to the destination mobile provider</param>
    /// <param name="sourceId">Local messaging identifier that can be used to relate the message back to the source event. This identifier is often times sent with the message delivery reciept as an opaque value.</param>
    /// <param name="deliveryReceipt">Request message delivred notification when complete/failed </param>
    /// <returns>Awaitable Asynchronous task resulting in a strongly typed result set about the success of the messsage</returns>
    /// <exception cref="ArgumentNullException">Occurs when the destination or message is null or empty</exception>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<SendResult> SendAsync(String destination, String source, String message, int sourceId, bool deliveryReceipt);

    /// <summary>
    /// Sends a batch of messages with diporate source IDs and destination address in a single transaction. More effecient by reducing web requests required.
    /// </summary>
    /// <param name="messages">Collection of messages to be sent</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">Occurs when the destination or message is null or empty</exception>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    SendResult[] Send(SmsMessage[] messages);

    /// <summary>
    /// Sends a batch of messages with diporate source IDs and destination address in a single transaction. More effecient by reducing web requests required.
    /// </summary>
    /// <param name="messages">Collection of messages to be sent</param>
    /// <returns>Awaitable Asynchronous task with strongly typed result set about the success of the messsages</returns>
    /// <exception cref="ArgumentNullException">Occurs when the destination or message is null or empty</exception>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<SendResult[]> SendAsync(SmsMessage[] messages);

    /// <summary>
    /// Get status results for messages sent on the SMS gateway.
    /// </summary>
    /// <param name="messages">The message IDs to be queried on the account</param>
    /// <returns></returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    StatusResult[] GetMessageStatus(int[] messages);

    /// <summary>
    /// Get status results for messages sent on the SMS gateway.
    /// </summary>
    /// <param name="messages">The message IDs to be queried on the account</param>
    /// <returns>Awaitable Asynchronous task resulting in collection of status results about the success of the messsage</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<StatusResult[]> GetMessageStatusAsync(int[] messages);

    /// <summary>
    /// Gets the current status results an a single inboud address.
    /// </summary>
    /// <param name="address">The address where inbound messages will be sent</param>
    /// <returns>Standard result of the query about the requested inbound address</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Result GetInboundStatus(String address);

    /// <summary>
    /// Gets the current status results an a single inboud address.
    /// </summary>
    /// <param name="address">The address where inbound messages will be sent</param>
    /// <returns>Awaitable Asynchronous task resulting in the standard result of the query about the requested inbound address</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<Result> GetInboundStatusAsync(String address);

    /// <summary>
    /// Register the endpoints to receive inbound messages
    /// </summary>
    /// <param name="addresses">Inbound addresses to be registered with the calleVo gateway. A batch operation will return a collection of results from the calleVo gateaway.</param>
    /// <returns>Standard result collection indicating the status of the registration for each call</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Result[] RegisterInbound(String[] addresses);

    /// <summary>
    /// Register the endpoints to receive inbound messages
    /// </summary>
    /// <param name="addresses">Inbound addresses to be registered with the calleVo gateway. A batch operation will return a collection of results from the calleVo gateaway.</param>
    /// <returns>Awaitable Asynchronous task resulting in a standard result collection indicating the status of the registration for each call</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<Result[]> RegisterInboundAsync(String[] addresses);

    /// <summary>
    /// Removes an inbound register HTTP end point from the calleVo gateway. A batch operation will return a collection of results from the calleVo gateaway.
    /// </summary>
    /// <param name="addresses">Previously registered inbound addresses to be removed</param>
    /// <returns>Standard result collection indicating the status of the operation for each inbound call</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Result[] RemoveInbound(String[] addresses);

    /// <summary>
    /// Removes an inbound register HTTP end point from the calleVo gateway. A batch operation will return a collection of results from the calleVo gateaway.
    /// </summary>
    /// <param name="addresses">Previously registered inbound addresses to be removed</param>
    /// <returns>Awaitable Asynchronous task resulting in the standard result collection indicating the status of the operation for each inbound call</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<Result[]> RemoveInboundAsync(String[] addresses);

    /// <summary>
    /// Clears all the inbound addresses for the current account.
    /// </summary>
    /// <returns>Standard result collection indicating the status of the operation</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Result[] ClearInbound();

    /// <summary>
    /// Clears all the inbound addresses for the current account.
    /// </summary>
    /// <returns>Awaitable Asynchronous task resulting in the standard result collection indicating the status of the operation</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<Result[]> ClearInboundAsync();

    /// <summary>
    /// Gets the next collection of inbound messages associated to the account's registered inbound addresses. This function should be used in polling operations when a inbound address cannot be registered with the calleVo gateway.
    /// </summary>
    /// <returns>Collection of inbound messages received by the calleVo SMS gateway</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    InboundMessageResult[] GetInboundMessages();

    /// <summary>
    /// Gets the next collection of inbound messages associated to the account's registered inbound addresses. This function should be used in polling operations when a inbound address cannot be registered with the calleVo gateway.
    /// </summary>
    /// <returns>Awaitable Asynchronous task resulting in a collection of inbound messages received by the calleVo SMS gateway</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<InboundMessageResult[]> GetInboundMessagesAsync();

    /// <summary>
    /// Gets the next collection of delivery receipts associated to the account's registered inbound addresses. This function should be used in polling operations when a inbound address cannot be registered with the calleVo gateway.
    /// </summary>
    /// <returns>Collection of delivery receipts</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    InboundMessageResult[] GetDeliveryReceipts();

    /// <summary>
    /// Gets the next collection of delivery receipts associated to the account's registered inbound addresses. This function should be used in polling operations when a inbound address cannot be registered with the calleVo gateway.
    /// </summary>
    /// <returns>Awaitable Asynchronous task resulting in a collection of delivery receipts</returns>
    /// <exception cref="AuthenticationException">Occurs when the AccountId or Password is null or empty</exception>
    /// <exception cref="EndpointNotFoundException">Occurs when the primary and backup service endpoints are not reachable</exception>
    Task<InboundMessageResult[]> GetDeliveryReceiptsAsync();
  }
}
