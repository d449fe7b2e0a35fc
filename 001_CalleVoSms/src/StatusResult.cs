/*
 * Parses the gateway's message-status reply into one StatusResult per ",,"-separated entry. Each
 * entry is split on hyphens into a code and either a status or an error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalleVo.Sms
{
  public class StatusResult : IResult
  {
    public String Code { get; private set; }

    public String Status { get; private set; }

    public bool HasError { get { return !String.IsNullOrWhiteSpace(ErrorMessage); } }

    public String ErrorMessage { get; private set; }

    private StatusResult(String code)
    {
      Code = code;
    }

    private StatusResult(String code, String errorMessage)
    {
      Code = code;
      ErrorMessage = errorMessage;
    }

    internal static IEnumerable<StatusResult> FromResultString(String input)
    {
      var returnVal = new List<StatusResult>();
      // Blank input returns an empty list, not an error.
      if (String.IsNullOrWhiteSpace(input))
        return returnVal;

      string[] messages = input.Split(new[] { ",," }, StringSplitOptions.None);
      foreach (var messageResult in messages.Where(message => !String.IsNullOrWhiteSpace(message)))
      {
        var parts = messageResult.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

        // Pieces after the second are dropped, because RemoveEmptyEntries splits at every hyphen.
        // For example, "OK-X" gives Code OK and Status X. "ERR" alone gives ErrorMessage "ERR", so
        // HasError is still true.
        if (parts[0].Equals("OK", StringComparison.InvariantCultureIgnoreCase))
          returnVal.Add(new StatusResult(parts[0]) { Status = parts.ElementAtOrDefault(1) });
        else
          returnVal.Add(new StatusResult(parts[0], parts.ElementAtOrDefault(1) ?? parts[0]));
      }

      return returnVal.ToArray();
    }
  }
}
