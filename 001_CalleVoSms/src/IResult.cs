/*
 * Common shape of parsed gateway replies: code, error flag, message.
 */
using System;

namespace CalleVo.Sms
{
  public interface IResult
  {
    String Code { get; }

    bool HasError { get; }

    String ErrorMessage { get; }
  }
}
