/*
 * Builds and caches the Protocol Buffers file descriptor for a shared schema of enums and
 * messages. The static constructor decodes an embedded Base64 block into the serialized schema and
 * passes it, together with the CLR types to bind, to FileDescriptor.FromGeneratedCode. Callers
 * reach the result only through the Descriptor property, and the runtime finishes the static
 * constructor before that first read, so the field is never seen unset. The library pairs the type
 * lists with the schema's declarations by position, so the lists must follow the declaration order
 * inside the encoded bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ZalmeNo.Internal.Proto.QuadaNia {

  /// <summary>Holder for reflection information generated from quadania_common.proto</summary>
  public static class QuadaniaCommonReflection {

    #region Descriptor
    /// <summary>File descriptor for quadania_common.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached instance; each call gets the same descriptor object.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, in the static constructor, and not changed afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first access to any static member of this class, so message types that
    /// reach this descriptor see it fully built.
    /// </summary>
    static QuadaniaCommonReflection() {
      // The pieces are concatenated and decoded into the schema bytes. The text must stay
      // byte-exact: a changed character either makes FromBase64String throw a FormatException or
      // yields different schema bytes.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZjdWJlZ2FtZXNfY29tbW9uLnByb3RvEhljb20uU3RlbGxhckJldHMuY3Vi",
            "ZWdhbWVzIl4KD1BCaWxsaW5nQ291bnRlchIPCgdlbnRyaWVzGAEgASgDEhAK",
            "CHdpbm5pbmdzGAIgASgDEhMKC2ZpbmFsX2JvbnVzGAMgASgDEhMKC3Byb21v",
            "X2JvbnVzGAQgASgDIiAKDVBWYWx1ZUZvcm1hdHMSDwoHZGVmYXVsdBgBIAEo",
            "CSItCg1QRGVjaW1hbFBvaW50Eg0KBXZhbHVlGAEgASgDEg0KBXNjYWxlGAIg",
            "ASgFImAKCFBCYWxhbmNlEg0KBXBsYWNlGAEgASgNEg0KBXZhbHVlGAIgASgE",
            "EhAKCGN1cnJlbmN5GAMgASgJEhAKCHdpblZhbHVlGAQgASgEEhIKCnR3b0Jh",
            "bGFuY2UYBSABKAgiggIKBVBBdXRoEioKAm9zGAogASgOMh4uY29tLlN0ZWxs",
            "YXJCZXRzLmN1YmVnYW1lcy5QT1MSDwoHdmVyc2lvbhgLIAEoCRIPCgdwbGF5",
            "ZXJzGAwgASgNEjgKC3NjcmVlbl9zaXplGA0gASgLMiMuY29tLlN0ZWxsYXJC",
            "ZXRzLmN1YmVnYW1lcy5QVmVjdG9yMhIRCgljbGllbnRLZXkYDiABKAwSEQoJ",
            "c2VydmVyS2V5GA8gASgMEjQKCGNsaWVudElkGBAgASgOMiIuY29tLlN0ZWxs",
            "YXJCZXRzLmN1YmVnYW1lcy5QQ2xpZW50EhUKDW1hY19hZGRyZXNzZXMYFCAD",
            "KAwiIAoIUFZlY3RvcjISCQoBeBgBIAEoAxIJCgF5GAIgASgDIiUKDVBQbGF5",
            "ZXJzQ291bnQSFAoMcGxheWVyX2NvdW50GAEgASgNImoKB1BEZXZpY2USCgoC",
            "aWQYASABKAQSDQoFdG9rZW4YAiABKAwSEAoIZ3JvdXBfaWQYAyABKAQSMgoD",
            "cGluGAQgASgLMiUuY29tLlN0ZWxsYXJCZXRzLmN1YmVnYW1lcy5QRGV2aWNl",
            "UGluIjgKClBEZXZpY2VQaW4SCgoCaWQYASABKAQSEQoJZGV2aWNlX2lkGAIg",
            "ASgEEgsKA3BpbhgDIAEoCSq4BAoRUEV2ZW50QmlsbGluZ1R5cGUSJwojUF9C",
            "SUxMSU5HX01PRElGSUNBVElPTl9UWVBFX0NBU0hfSU4QABIoCiRQX0JJTExJ",
            "TkdfTU9ESUZJQ0FUSU9OX1RZUEVfQ0FTSF9PVVQQARIjCh9QX0JJTExJTkdf",
            "TU9ESUZJQ0FUSU9OX1RZUEVfV0lOEAISIwofUF9CSUxMSU5HX01PRElGSUNB",
            "VElPTl9UWVBFX1BBWRADEiIKHlBfQklMTElOR19NT0RJRklDQVRJT05fVFlQ",
            "RV9KUBAEEiUKIVBfQklMTElOR19NT0RJRklDQVRJT05fVFlQRV9CT05VUxAF",
            "EigKJFBfQklMTElOR19NT0RJRklDQVRJT05fVFlQRV9ST0xMQkFDSxAGEisK",
            "J1BfQklMTElOR19NT0RJRklDQVRJT05fVFlQRV9GSU5BTF9CT05VUxAHEi4K",
            "KlBfQklMTElOR19NT0RJRklDQVRJT05fVFlQRV9GSU5BTF9CT05VU19JThAI",
            "Ei8KK1BfQklMTElOR19NT0RJRklDQVRJT05fVFlQRV9GSU5BTF9CT05VU19P",
            "VVQQCRImCiJQX0JJTExJTkdfTU9ESUZJQ0FUSU9OX1RZUEVfQ0FOQ0VMEAoS",
            "MAosUF9CSUxMSU5HX01PRElGSUNBVElPTl9UWVBFX0NPTU1VTklUWV9KUF9X",
            "SU4QCxIpCiVQX0JJTExJTkdfTU9ESUZJQ0FUSU9OX1RZUEVfR0xPQkFMX0pQ",
            "EAwqkwEKC1BCaWxsaW5nUlRQEhkKFVBfQklMTElOR19SVFBfREVGQVVMVBAA",
            "EhUKEVBfQklMTElOR19SVFBfTE9XEAESGAoUUF9CSUxMSU5HX1JUUF9IRUlH",
            "SFQQAhIbChdQX0JJTExJTkdfUlRQX0VYVFJBX0xPVxADEhsKF1BfQklMTElO",
            "R19SVFBfVUxUUkFfTE9XEAQq2AEKB1BNb2R1bGUSGgoWUF9HQU1FU19VTktO",
            "T1dOX09SX0FMTBAAEhEKDVBfR0FNRVNfUElMT1QQARITCg9QX0dBTUVTX0ZP",
            "UlRVTkEQAhIRCg1QX0dBTUVTX0RVTU1ZEAMSEAoMUF9HQU1FU19ISUxPEAQS",
            "FgoSUF9HQU1FU19GUlVJVF9TTE9UEAUSEgoOUF9HQU1FU19ET1VCTEUQBhIT",
            "Cg9QX0dBTUVTX0JBTExPT04QBxIQCgxQX0dBTUVTX0ZST0cQCBIRCg1QX0dB",
            "TUVTX1RPV0VSEAkqpAEKD1BFdmVudEdhbWVTdGF0ZRIeChpQX0VWRU5UX0dB",
            "TUVfU1RBVEVfVU5LTk9XThAAEhoKFlBfRVZFTlRfR0FNRV9TVEFURV9CRVQQ",
            "ARIbChdQX0VWRU5UX0dBTUVfU1RBVEVfUExBWRACEhoKFlBfRVZFTlRfR0FN",
            "RV9TVEFURV9XSU4QAxIcChhQX0VWRU5UX0dBTUVfU1RBVEVfQk9OVVMQBCpF",
            "ChBQQmlsbGluZ0JlaGF2aW9yEhUKEVBfQkVIQVZJT1JfQ09NTU9OEAASGgoW",
            "UF9CRUhBVklPUl9UV09fQkFMQU5DRRABKowBCgNQT1MSGgoWUF9QSUxPVF9P",
            "U19VTlNQRUNJRklFRBAAEhYKElBfUElMT1RfT1NfV0lORE9XUxABEhQKEFBf",
            "UElMT1RfT1NfTElOVVgQAhISCg5QX1BJTE9UX09TX01BQxADEhMKD1BfUElM",
            "T1RfT1NfTjIwMBAEEhIKDlBfUElMT1RfT1NfQk9YEAUqZgoHUENsaWVudBIU",
            "ChBQX0NMSUVOVF9VTktOT1dOEAASEgoOUF9DTElFTlRfUElMT1QQARIYChRQ",
            "X0NMSUVOVF9GUlVJVF9TTE9UUxAFEhcKE1BfQ0xJRU5UX01JTklfR0FNRVMQ",
            "B0JEChljb20uU3RlbGxhckJldHMuY3ViZWdhbWVzUAGqAiRTdGVsbGFyQmV0",
            "cy5JbnRlcm5hbC5Qcm90by5DdWJlR2FtZXNiBnByb3RvMw=="));
      // The empty array means the schema depends on no other file. The first list binds seven enum
      // types and the second nine message types, each with its parser and its property names
      // listed in field order. The null arguments mean no oneofs, nested enums, extensions or
      // nested messages. Adding a type to the schema means adding an entry here at the matching
      // position.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PEventBillingType), typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PBillingRTP), typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PModule), typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PEventGameState), typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PBillingBehavior), typeof(global::ZalmeNo.Internal.Proto.QuadaNia.POS), typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PClient), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PBillingCounter), global::ZalmeNo.Internal.Proto.QuadaNia.PBillingCounter.Parser, new[]{ "Entries", "Winnings", "FinalBonus", "PromoBonus" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PValueFormats), global::ZalmeNo.Internal.Proto.QuadaNia.PValueFormats.Parser, new[]{ "Default" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PDecimalPoint), global::ZalmeNo.Internal.Proto.QuadaNia.PDecimalPoint.Parser, new[]{ "Value", "Scale" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PBalance), global::ZalmeNo.Internal.Proto.QuadaNia.PBalance.Parser, new[]{ "Place", "Value", "Currency", "WinValue", "TwoBalance" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PAuth), global::ZalmeNo.Internal.Proto.QuadaNia.PAuth.Parser, new[]{ "Os", "Version", "Players", "ScreenSize", "ClientKey", "ServerKey", "ClientId", "MacAddresses" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PVector2), global::ZalmeNo.Internal.Proto.QuadaNia.PVector2.Parser, new[]{ "X", "Y" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PPlayersCount), global::ZalmeNo.Internal.Proto.QuadaNia.PPlayersCount.Parser, new[]{ "PlayerCount" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PDevice), global::ZalmeNo.Internal.Proto.QuadaNia.PDevice.Parser, new[]{ "Id", "Token", "GroupId", "Pin" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ZalmeNo.Internal.Proto.QuadaNia.PDevicePin), global::ZalmeNo.Internal.Proto.QuadaNia.PDevicePin.Parser, new[]{ "Id", "DeviceId", "Pin" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
