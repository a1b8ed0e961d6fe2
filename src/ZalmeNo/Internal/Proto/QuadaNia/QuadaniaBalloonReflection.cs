/*
 * Protobuf reflection for quadania_balloon.proto. The static constructor decodes the embedded
 * serialized file descriptor from Base64 and builds the FileDescriptor that Descriptor returns. It
 * also binds the PBalloonBetStatus enum and the PBalloonTake and PBalloonBet classes to that
 * descriptor. The descriptor is built once, on first use of the class, and imports no other file.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ZalmeNo.Internal.Proto.QuadaNia {

  /// <summary>Holder for reflection information generated from quadania_balloon.proto</summary>
  public static class QuadaniaBalloonReflection {

    #region Descriptor
    /// <summary>File descriptor for quadania_balloon.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static QuadaniaBalloonReflection() {
      // The Base64 text is the serialized descriptor and must stay in step with the type info
      // passed below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZxdWFkYW5pYV9iYWxsb29uLnByb3RvEhljb20uU3RlbGxhckJldHMuY3Vi",
            "ZWdhbWVzIhIKEFBCYWxsb29uVW5rbm93bjEiEgoQUEJhbGxvb25Vbmtub3du",
            "MiISChBQQmFsbG9vblVua25vd24zIhIKEFBCYWxsb29uVW5rbm93bjQiEgoQ",
            "UEJhbGxvb25Vbmtub3duNSJICgxQQmFsbG9vblRha2USOAoDYmV0GAEgASgL",
            "MiYuY29tLlN0ZWxsYXJCZXRzLmN1YmVnYW1lcy5QQmFsbG9vbkJldFIDYmV0",
            "ItkBCgtQQmFsbG9vbkJldBIOCgJpZBgBIAEoBFICaWQSGQoIcGxhY2VfaWQY",
            "AyABKA1SB3BsYWNlSWQSGgoIY3VycmVuY3kYBSABKAlSCGN1cnJlbmN5EhkK",
            "CHN0YXRlX2lkGAYgASgEUgdzdGF0ZUlkEkQKBnN0YXR1cxgHIAEoDjIsLmNv",
            "bS5TdGVsbGFyQmV0cy5jdWJlZ2FtZXMuUEJhbGxvb25CZXRTdGF0dXNSBnN0",
            "YXR1cxIQCgNiZXQYCCABKARSA2JldBIQCgN3aW4YCSABKA1SA3dpbio0ChFQ",
            "QmFsbG9vbkJldFN0YXR1cxIfChtQX0JBTExPT05fQkVUX1NUQVRVU19JTlBM",
            "QVkQAEIiqgIfWmFsbWVOby5JbnRlcm5hbC5Qcm90by5RdWFkYU5pYWIGcHJv",
            "dG8z"));
      // Entries map to the descriptor's message types by position, so the null entries and the
      // class entries must keep the descriptor's order; each name array lists C# property names in
      // field order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus), }, null, new pbr::GeneratedClrTypeInfo[] {
            null,
            null,
            null,
            null,
            null,
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonTake), global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonTake.Parser, new[]{ "Bet" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBet), global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBet.Parser, new[]{ "Id", "PlaceId", "Currency", "StateId", "Status", "Bet", "Win" }, null, null, null, null)
          }));
    }
    #endregion

  }
  #region Enums
  /// <summary>
  /// Zero is its only value, and proto3 also uses zero as the default for an unset status.
  /// </summary>
  public enum PBalloonBetStatus {
    /// <summary>
    /// OriginalName keeps the proto's own name for reflection and JSON.
    /// </summary>
    [pbr::OriginalName("P_BALLOON_BET_STATUS_INPLAY")] PBalloonBetStatusInplay = 0,
  }

  #endregion

}

#endregion Designer generated code
