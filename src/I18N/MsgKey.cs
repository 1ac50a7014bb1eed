using System;

namespace I18N
{
  /// <summary>
  /// A structure for mapping a message in the source language to a message in the target language.
  /// A message may be ambiguous in the source language, for instance "Make" could mean
  /// "produce" as well as "form" or "construct" . Therefore the context field clarifies it.
  /// </summary>
  internal struct MsgKey
  {
    public String message;
    public String context;
    public MsgKey(String m, String c)
    {
      message = m;
      context = c;
    }
    public override bool Equals(object obj)
    {
      if (obj is MsgKey)
      {
        // Both fields must be non-null here; a null message or context throws instead of returning
        // false.
        return message.Equals(((MsgKey)obj).message) && context.Equals(((MsgKey)obj).context);
      }
      return false;
    }
    public override int GetHashCode()
    {
      // The hash uses only the message, so entries that differ only in context share a bucket and
      // Equals tells them apart; keep the hash derived from fields that Equals compares.
      return message.GetHashCode();
    }
  }
}
