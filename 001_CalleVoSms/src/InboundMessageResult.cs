/*
 * Parses the gateway's inbound-poll reply into one result per message record, or into a single
 * error result. FromResultString reads the code before the first hyphen. For OK replies it cuts
 * records off the front one at a time with ParseForMessage, which uses a declared byte count so
 * that commas inside the text do not end the record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CalleVo.Sms
{
  public class InboundMessageResult : IResult
  {
    public String Code { get; private set; }

    public int Id { get; private set; }

    public String Source { get; private set; }

    public String Destination { get; private set; }

    public DateTime Received { get; private set; }

    public int SourceId { get; private set; }

    public bool DeliveryReceipt { get; private set; }

    public String Text { get; private set; }

    public bool HasError { get; private set; }

    public String ErrorMessage { get; private set; }

    /// <summary>
    /// Success form; HasError stays false and ErrorMessage stays null.
    /// </summary>
    private InboundMessageResult(String code, int id, String source, String destination, DateTime received, int sourceId, bool deliveryReceipt, String text) 
    {
      Code = code;
      Id = id;
      Source = source;
      Destination = destination;
      Received = received;
      SourceId = sourceId;
      DeliveryReceipt = deliveryReceipt;
      Text = text;
    }

    /// <summary>
    /// Error form; every message field keeps its default value.
    /// </summary>
    private InboundMessageResult(String code, String errorMessage)
    {
      HasError = true;
      Code = code;
      ErrorMessage = errorMessage;
    }

    internal static IEnumerable<InboundMessageResult> FromResultString(String input)
    {
      List<InboundMessageResult> returnVal = new List<InboundMessageResult>();
      if (String.IsNullOrWhiteSpace(input))
        return returnVal;

      int hyphenIndex = input.IndexOf('-');
      String responseCode = input.Substring(0, hyphenIndex);
      if (responseCode.Equals("OK", StringComparison.InvariantCultureIgnoreCase))
      {
        // Drops the leading "OK-"; the code is two characters here, so the hyphen is at index 2.
        input = input.Substring(3);

        if (!input.Equals("NOMESSAGES", StringComparison.InvariantCultureIgnoreCase))
        {
          while (input.Length > 0)
          {
            // The previous record leaves its ",," separator at the front.
            if (input.StartsWith(",,"))
              input = input.Substring(2);

            // Take from the front of the input until we've consumed 8 commas
            String message = ParseForMessage(input);
            // The limit of nine keeps any commas in the body inside parts[8]; parts[6] is never
            // read.
            String[] parts = message.Split(new char[] { ',' }, 9);
            int id;
            if (!Int32.TryParse(parts[0], out id))
              throw new System.InvalidOperationException("Parse inbound message failed. Could not parse Id");
            int productMessageId;
            if (!Int32.TryParse(parts[4], out productMessageId))
              throw new System.InvalidOperationException("Parse inbound message failed. Could not parse product Message Id");
            bool isDeliveryReceipt = parts[5].Equals("1", StringComparison.InvariantCultureIgnoreCase);
            // dd/mm/yyyy
            DateTime received = DateTime.ParseExact(parts[3], "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            returnVal.Add(new InboundMessageResult(responseCode, id, parts[1], parts[2], received, productMessageId, isDeliveryReceipt, parts[8]));

            // Removes the consumed record; the loop stops once nothing remains.
            input = input.Substring(message.Length);
          }
        }
      }
      else
      {
        // A non-OK reply becomes one error result carrying the text after the first hyphen.
        returnVal.Add(new InboundMessageResult(responseCode, input.Substring(hyphenIndex + 1)));
      }

      return returnVal.ToArray();
    }

    /// <summary>
    /// Returns the front record: eight comma-terminated fields followed by a body whose byte length
    /// is the eighth field. For example, "a,b,c,d,e,f,g,5,hello,,next" yields
    /// "a,b,c,d,e,f,g,5,hello", which leaves ",,next" for the next pass. If a comma is missing, the
    /// rest of the string is taken whole.
    /// </summary>
    private static String ParseForMessage(String message)
    {
      StringBuilder returnVal = new StringBuilder();
      for (int i = 0; i < 8; i++)
      {
        var indexOfComma = message.IndexOf(",", 0, StringComparison.InvariantCultureIgnoreCase);

        if (indexOfComma == -1)
        {
          returnVal.Append(message);
          break;
        }
        else
        {
          String str = message.Substring(0, indexOfComma);
          returnVal.AppendFormat("{0},", str);
          message = message.Substring(indexOfComma + 1);

          if (i == 7)
          {
            int byteCount = int.Parse(str);

            // Characters outside ASCII come back as '?' in the body.
            byte[] allBytes = Encoding.ASCII.GetBytes(message);
            var bytes = allBytes.Where((item, index) => index < byteCount);
            var bodyWithoutAppVariables = Encoding.ASCII.GetString(bytes.ToArray());

            returnVal.Append(bodyWithoutAppVariables);
          }
        }
      }

      return returnVal.ToString();
    }
  }
}
