using System;
using System.Linq;

namespace CalleVo.Sms
{
  /* 
   * Generic result identifier 
   * Responses from the SMS service should 
   * be using this object to marshal a result set to this broad form
   */
  public class Result : IResult
  {
    public String Code { get; private set; }

    public String SubCode { get; private set; }

    /// <summary>
    /// Any code other than "OK" counts as an error.
    /// </summary>
    public bool HasError { get { return !Code.Equals("OK", StringComparison.InvariantCultureIgnoreCase); } }

    public String ErrorMessage { get { if (!HasError) return String.Empty; return SubCode; } }

    private Result(String code, String subCode)
    {
      Code = code;
      SubCode = subCode;
    }

    /// <summary>
    /// Unlike the other parsers, an empty reply throws ArgumentException. For example, "OK-a,ERR-b"
    /// gives two results, and "ERR-x-y" keeps only "x" as SubCode.
    /// </summary>
    internal static Result[] FromResultString(String result)
    {
      if (String.IsNullOrWhiteSpace(result))
        throw new ArgumentException("A valid result string must be provided", "result");

      var parts = result.Split(new char[] { ',' });
      return parts.Where(res => !String.IsNullOrWhiteSpace(res)).Select(res => 
      {
        var subParts = res.Split(new char[] { '-' });
        return new Result(subParts[0], subParts.ElementAtOrDefault(1));
      }).ToArray();
    }
  }
}
