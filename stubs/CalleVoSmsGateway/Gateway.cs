// Stand-in for the real SMS gateway, which can't be had here: one account from appsettings.json, kept
// in memory for the life of the process, answering in the result strings that CalleVo.Sms parses.
using CalleVo.Sms.CalleVoSmsWS;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CalleVoSmsGateway
{
  internal class Gateway : CalleVoSMSWebServiceSoap
  {
    private const String INVALID_LOGIN = "ERR-Invalid account or password";
    private const String NOT_REGISTERED = "ERR-Address not registered";

    private readonly object _lock = new object();
    private readonly String _accountId;
    private readonly String _password;
    private readonly decimal _surchargeBalance;
    private int _messageBalance;
    private int _lastId;

    private readonly Dictionary<int, String> _statuses = new Dictionary<int, String>();
    private readonly HashSet<String> _inboundAddresses = new HashSet<String>();
    // Unacknowledged inbound messages and delivery receipts, by id, in the wire format
    private readonly SortedDictionary<int, String> _inbound = new SortedDictionary<int, String>();

    public Gateway(IConfiguration configuration)
    {
      var account = configuration.GetSection("Account");
      _accountId = account["AccountId"];
      _password = account["Password"];
      _messageBalance = account.GetValue<int>("MessageBalance");
      _surchargeBalance = account.GetValue<decimal>("SurchargeBalance");
    }

    public int Queue(String source, String destination, int productMessageId, bool deliveryReceipt, String text)
    {
      lock (_lock)
      {
        int id = ++_lastId;
        String received = DateTime.UtcNow.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        _inbound[id] = String.Join(",", id, source, destination, received, productMessageId, deliveryReceipt ? 1 : 0, 0,
          Encoding.ASCII.GetByteCount(text ?? String.Empty), text);
        return id;
      }
    }

    public string SendMessages(bool encrypt, string accountID, string password, string[] sourceTag, string[] sourceAddress, int[] deliveryReceipt, int[] productMessageID, string[] destination, string[] message)
    {
      return Answer(encrypt, accountID, password, () =>
      {
        var results = new List<String>();
        for (int i = 0; i < destination.Length; i++)
        {
          if (String.IsNullOrWhiteSpace(destination[i]))
            results.Add("ERR-No destination");
          else if (String.IsNullOrEmpty(message[i]))
            results.Add("ERR-No message text");
          else if (_messageBalance <= 0)
            results.Add("ERR-Insufficient message balance");
          else
          {
            int id = ++_lastId;
            _messageBalance--;
            _statuses[id] = "DELIVERED";
            if (deliveryReceipt[i] == 1)
              Queue(destination[i], sourceAddress[i], productMessageID[i], true, "DELIVERED");
            results.Add(String.Format(CultureInfo.InvariantCulture, "OK-{0},{1},0,{2}", id, _messageBalance, _surchargeBalance));
          }
        }
        return String.Join(",,", results);
      });
    }

    public string GetMessageStatus(bool encrypt, string accountID, string password, int[] messageID)
    {
      return Answer(encrypt, accountID, password,
        () => String.Join(",,", messageID.Select(id => _statuses.TryGetValue(id, out var status) ? "OK-" + status : "ERR-Unknown message id")));
    }

    public string RegisterForInbound(bool encrypt, string accountID, string password, string[] address)
    {
      return Answer(encrypt, accountID, password,
        () => String.Join(",", address.Select(url => _inboundAddresses.Add(url) ? "OK-REGISTERED" : "OK-ALREADYREGISTERED")));
    }

    public string UnregisterInboundAddress(bool encrypt, string accountID, string password, string[] address)
    {
      return Answer(encrypt, accountID, password,
        () => String.Join(",", address.Select(url => _inboundAddresses.Remove(url) ? "OK-REMOVED" : NOT_REGISTERED)));
    }

    public string ResetInboundCallbacks(bool encrypt, string accountID, string password)
    {
      return Answer(encrypt, accountID, password, () =>
      {
        _inboundAddresses.Clear();
        return "OK-CLEARED";
      });
    }

    public string GetURLStatus(bool encrypt, string accountID, string password, string address)
    {
      return Answer(encrypt, accountID, password, () => _inboundAddresses.Contains(address) ? "OK-REGISTERED" : NOT_REGISTERED);
    }

    public string GetNextInboundMessages(bool encrypt, string accountID, string password)
    {
      return Answer(encrypt, accountID, password, () => _inbound.Count == 0 ? "OK-NOMESSAGES" : "OK-" + String.Join(",,", _inbound.Values));
    }

    public string AckMessages(bool encrypt, string accountID, string password, int[] messageID)
    {
      return Answer(encrypt, accountID, password,
        () => String.Join(",", messageID.Select(id => _inbound.Remove(id) ? "OK-ACKNOWLEDGED" : "ERR-Unknown message id")));
    }

    // Each operation checks the account first, and runs alone
    private String Answer(bool encrypt, String accountID, String password, Func<String> answer)
    {
      lock (_lock)
        return IsAccount(encrypt, accountID, password) ? answer() : INVALID_LOGIN;
    }

    // The client shifts each character of its credentials up by one when encrypt is true
    private bool IsAccount(bool encrypt, String accountID, String password)
    {
      return Decrypt(encrypt, accountID) == _accountId && Decrypt(encrypt, password) == _password;
    }

    private static String Decrypt(bool encrypt, String input)
    {
      if (!encrypt || input == null)
        return input;

      return new String(input.Select(c => (char)(c - 1)).ToArray());
    }
  }
}
