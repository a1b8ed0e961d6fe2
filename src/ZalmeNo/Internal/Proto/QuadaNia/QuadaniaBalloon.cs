/*
 * Defines two Protocol Buffers message classes. PBalloonTake wraps one optional PBalloonBet
 * sub-message, and PBalloonBet carries flat numeric, string and enum fields. In each class,
 * WriteTo and MergeFrom(CodedInputStream) hand off to the library, which calls back into the
 * explicit IBufferMessage InternalWriteTo and InternalMergeFrom members that do the tag-by-tag
 * work. A field holding its proto3 default (zero, empty string, the Inplay status) is neither
 * written nor copied by MergeFrom, and CalculateSize uses the same conditions as the write path so
 * that length prefixes match. Tags with no case are kept in _unknownFields, so a read-modify-write
 * round trip does not drop them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ZalmeNo.Internal.Proto.QuadaNia {

  #region Messages
  /// <summary>
  /// The only payload is the optional Bet sub-message at field 1; a null Bet means the field is
  /// absent on the wire.
  /// </summary>
  public sealed class PBalloonTake : pb::IMessage<PBalloonTake>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser; its factory lambda gives each parse a fresh empty instance, which
    /// InternalMergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<PBalloonTake> _parser = new pb::MessageParser<PBalloonTake>(() => new PBalloonTake());
    /// <summary>
    /// Holds fields read from the wire that have no case in InternalMergeFrom; it stays null until
    /// the first such field arrives, and its contents are written back after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<PBalloonTake> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 is this message's position in the balloon schema's message list; reordering
      // messages in that schema would make this return another type's descriptor.
      get { return global::ZalmeNo.Internal.Proto.QuadaNia.QuadaniaBalloonReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PBalloonTake() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PBalloonTake(PBalloonTake other) : this() {
      // Deep copy: the nested bet is cloned rather than shared, so editing the copy's bet leaves
      // the source untouched; a null bet stays null.
      bet_ = other.bet_ != null ? other.bet_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PBalloonTake Clone() {
      return new PBalloonTake(this);
    }

    /// <summary>Field number for the "bet" field.</summary>
    public const int BetFieldNumber = 1;
    private global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBet bet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBet Bet {
      get { return bet_; }
      // No null check here, so assigning null clears the field and the write path then skips it.
      set {
        bet_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as PBalloonTake);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(PBalloonTake other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side and otherwise calls PBalloonBet.Equals, so two
      // messages that both lack a bet compare equal.
      if (!object.Equals(Bet, other.Bet)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // An absent bet contributes nothing, so a message with no bet and no unknown fields hashes
      // to 1; this matches Equals, which also treats two null bets as equal.
      if (bet_ != null) hash ^= Bet.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // The library sets up a WriteContext and calls back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (bet_ != null) {
        // Tag 10 is (field 1 << 3) | wire type 2, the length-delimited form for embedded messages;
        // WriteMessage then emits the bet's length followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Bet);
      }
      if (_unknownFields != null) {
        // Unknown fields go last, in the order they were read.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (bet_ != null) {
        // The 1 is the tag byte, and ComputeMessageSize adds the length prefix plus the bet's own
        // CalculateSize: a 5-byte bet gives 1 + 1 + 5 = 7. An empty but non-null bet still counts
        // 2, matching the write path, which emits it.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Bet);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(PBalloonTake other) {
      // Merging from null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      if (other.bet_ != null) {
        // Rather than replacing the reference, the source bet's non-default fields are merged into
        // this bet, which is created first if absent; fields the source leaves at their default
        // keep their current values here.
        if (bet_ == null) {
          Bet = new global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBet();
        }
        Bet.MergeFrom(other.Bet);
      }
      // The source's unknown fields are added to this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges into the current contents without clearing them first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag other than 10, including field 1 with an unexpected wire type, is kept as an
            // unknown field instead of being rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // When field 1 appears more than once, later occurrences merge into the same bet
            // instead of replacing it, as protobuf does for embedded messages.
            if (bet_ == null) {
              Bet = new global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBet();
            }
            input.ReadMessage(Bet);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A flat message of seven scalar fields. The field numbers do not follow declaration order
  /// (Status is 7, Bet 8, Win 9), which decides the write order below.
  /// </summary>
  public sealed class PBalloonBet : pb::IMessage<PBalloonBet>
      , pb::IBufferMessage
  {
    private static readonly pb::MessageParser<PBalloonBet> _parser = new pb::MessageParser<PBalloonBet>(() => new PBalloonBet());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<PBalloonBet> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 6 pairs this class with the entry in the schema's message list right after
      // PBalloonTake's.
      get { return global::ZalmeNo.Internal.Proto.QuadaNia.QuadaniaBalloonReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PBalloonBet() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PBalloonBet(PBalloonBet other) : this() {
      // Each field is a value type or an immutable string, so plain assignment gives an
      // independent copy; only the unknown-field set needs cloning.
      id_ = other.id_;
      placeId_ = other.placeId_;
      currency_ = other.currency_;
      stateId_ = other.stateId_;
      bet_ = other.bet_;
      win_ = other.win_;
      status_ = other.status_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PBalloonBet Clone() {
      return new PBalloonBet(this);
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private ulong id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ulong Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "place_id" field.</summary>
    public const int PlaceIdFieldNumber = 3;
    private uint placeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint PlaceId {
      get { return placeId_; }
      set {
        placeId_ = value;
      }
    }

    /// <summary>Field number for the "currency" field.</summary>
    public const int CurrencyFieldNumber = 5;
    /// <summary>
    /// Starts as an empty string, not null, so the Currency.Length checks elsewhere never throw.
    /// </summary>
    private string currency_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string Currency {
      get { return currency_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the non-null invariant;
        // assign an empty string to clear the field.
        currency_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "state_id" field.</summary>
    public const int StateIdFieldNumber = 6;
    private ulong stateId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ulong StateId {
      get { return stateId_; }
      set {
        stateId_ = value;
      }
    }

    /// <summary>Field number for the "bet" field.</summary>
    public const int BetFieldNumber = 8;
    private ulong bet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ulong Bet {
      get { return bet_; }
      set {
        bet_ = value;
      }
    }

    /// <summary>Field number for the "win" field.</summary>
    public const int WinFieldNumber = 9;
    private uint win_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint Win {
      get { return win_; }
      set {
        win_ = value;
      }
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 7;
    /// <summary>
    /// Inplay is the value treated as the default, so a bet in that status writes no status field
    /// at all and hashes as if unset.
    /// </summary>
    private global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus status_ = global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus.PBalloonBetStatusInplay;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as PBalloonBet);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(PBalloonBet other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each field is compared in turn; for Currency the != operator does an ordinal string
      // comparison.
      if (Id != other.Id) return false;
      if (PlaceId != other.PlaceId) return false;
      if (Currency != other.Currency) return false;
      if (StateId != other.StateId) return false;
      if (Bet != other.Bet) return false;
      if (Win != other.Win) return false;
      if (Status != other.Status) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // A field is mixed in only when it differs from its default, so a fresh instance hashes to
      // 1, consistent with Equals treating all-default instances as equal.
      if (Id != 0UL) hash ^= Id.GetHashCode();
      if (PlaceId != 0) hash ^= PlaceId.GetHashCode();
      if (Currency.Length != 0) hash ^= Currency.GetHashCode();
      if (StateId != 0UL) hash ^= StateId.GetHashCode();
      if (Bet != 0UL) hash ^= Bet.GetHashCode();
      if (Win != 0) hash ^= Win.GetHashCode();
      if (Status != global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus.PBalloonBetStatusInplay) hash ^= Status.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each field is written only when it is non-default, so a freshly constructed bet with no
      // unknown fields serializes to zero bytes.
      if (Id != 0UL) {
        // Tag 8 is field 1 with wire type 0 (varint). The other tags follow the same (field << 3)
        // | type rule, for example 24 for field 3 and 42 for the length-delimited string at field
        // 5.
        output.WriteRawTag(8);
        output.WriteUInt64(Id);
      }
      if (PlaceId != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(PlaceId);
      }
      if (Currency.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Currency);
      }
      if (StateId != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(StateId);
      }
      // Status (field 7) is written before Bet (field 8) and Win (field 9), so the output follows
      // field-number order rather than the order of the property declarations.
      if (Status != global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus.PBalloonBetStatusInplay) {
        output.WriteRawTag(56);
        // The enum's int value goes out as a varint.
        output.WriteEnum((int) Status);
      }
      if (Bet != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(Bet);
      }
      if (Win != 0) {
        output.WriteRawTag(72);
        output.WriteUInt32(Win);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0UL) {
        // One tag byte plus the varint length: Id = 300 needs two varint bytes, so 3 in all. Every
        // tag in this class is below 128 and fits in one byte.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Id);
      }
      if (PlaceId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlaceId);
      }
      if (Currency.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Currency);
      }
      if (StateId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(StateId);
      }
      if (Bet != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Bet);
      }
      if (Win != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Win);
      }
      // Status is counted last here though it is written earlier; order does not matter for a sum,
      // but the condition must match the write path exactly, or the length prefix an enclosing
      // PBalloonTake writes would be wrong.
      if (Status != global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus.PBalloonBetStatusInplay) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(PBalloonBet other) {
      if (other == null) {
        return;
      }
      // Only non-default source values overwrite this instance, so a merge can never reset a field
      // to zero, empty or Inplay; to clear a field, set it directly.
      if (other.Id != 0UL) {
        Id = other.Id;
      }
      if (other.PlaceId != 0) {
        PlaceId = other.PlaceId;
      }
      if (other.Currency.Length != 0) {
        Currency = other.Currency;
      }
      if (other.StateId != 0UL) {
        StateId = other.StateId;
      }
      if (other.Bet != 0UL) {
        Bet = other.Bet;
      }
      if (other.Win != 0) {
        Win = other.Win;
      }
      if (other.Status != global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus.PBalloonBetStatusInplay) {
        Status = other.Status;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Each case simply assigns, so if a scalar field appears twice the later value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Id = input.ReadUInt64();
            break;
          }
          case 24: {
            PlaceId = input.ReadUInt32();
            break;
          }
          case 42: {
            // The length-delimited bytes are decoded as UTF-8 into the string.
            Currency = input.ReadString();
            break;
          }
          case 48: {
            StateId = input.ReadUInt64();
            break;
          }
          case 56: {
            // The int read is cast straight to the enum, so a number with no named member is
            // stored as it is, not rejected or moved to unknown fields.
            Status = (global::ZalmeNo.Internal.Proto.QuadaNia.PBalloonBetStatus) input.ReadEnum();
            break;
          }
          case 64: {
            Bet = input.ReadUInt64();
            break;
          }
          case 72: {
            Win = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
