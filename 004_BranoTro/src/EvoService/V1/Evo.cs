/*
 * Defines two protobuf message types. Each holds one repeated field, number 1, whose elements are
 * either Line2D or Line3D messages. Writing goes through WriteRawMessage, which calls back into
 * InternalWriteTo to emit every element under tag 10 and then any unknown fields. Reading goes
 * through ReadRawMessage into InternalMergeFrom, which appends each tag-10 element and keeps every
 * other field as unknown. Each element is encoded and decoded by a static field codec built on the
 * element type's parser. The two classes differ only in element type and descriptor index.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

namespace BranoTro.EvoService.V1 {
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class Line2DIndices : IMessage<Line2DIndices>, IMessage, IEquatable<Line2DIndices>, IDeepCloneable<Line2DIndices>, IBufferMessage {
        private static readonly MessageParser<Line2DIndices> _parser = new MessageParser<Line2DIndices>(() => new Line2DIndices());
        /// <summary>
        /// Tag 10 is field 1 with wire type 2 (length-delimited): (1 &lt;&lt; 3) | 2 = 10. The
        /// codec writes each Line2D as its own tagged, length-prefixed entry and reads it back with
        /// Line2D.Parser.
        /// </summary>
        private static readonly FieldCodec<Line2D> _repeated_list_codec = FieldCodec.ForMessage(10, Line2D.Parser);

        /// <summary>
        /// Holds fields whose tags this class does not handle, so they survive a parse-and-write
        /// round trip. It stays null until such a field is read or merged.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        public const int ListFieldNumber = 1;
        /// <summary>
        /// The List property hands out this same instance, so callers change the list in place
        /// rather than replacing it.
        /// </summary>
        private readonly RepeatedField<Line2D> list_ = new RepeatedField<Line2D>();

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageParser<Line2DIndices> Parser => _parser;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor => EvoReflection.Descriptor.MessageTypes[27];

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line2DIndices() {
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line2DIndices(Line2DIndices other) : this() {
            // Clones the list so the copy and the original do not share one RepeatedField; unknown
            // fields are cloned as well.
            list_ = other.list_.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line2DIndices Clone() => new Line2DIndices(this);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public RepeatedField<Line2D> List => list_;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override bool Equals(object other) => Equals(other as Line2DIndices);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public bool Equals(Line2DIndices other) {
            if (other is null) return false;
            if (ReferenceEquals(other, this)) return true;
            // RepeatedField equality compares the count and then each element in order, so the
            // same lines in a different order are unequal.
            if (!list_.Equals(other.list_)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            int hash = 1;
            // Starting from 1 and XOR-ing keeps an empty message with no unknown fields at a fixed
            // hash. Equal messages give equal hashes because the same parts feed both methods.
            hash ^= list_.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output) {
            // WriteRawMessage routes back into InternalWriteTo below, which does the actual
            // encoding.
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output) {
            // Elements go out in list order, each under its own tag 10, followed by unknown
            // fields. An empty list writes nothing, so an empty message encodes to zero bytes.
            list_.WriteTo(ref output, _repeated_list_codec);
            _unknownFields?.WriteTo(ref output);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public int CalculateSize() {
            // This has to agree with InternalWriteTo byte for byte. Each element counts one tag
            // byte, a length varint and the element's own size.
            int size = list_.CalculateSize(_repeated_list_codec);
            if (_unknownFields != null) size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(Line2DIndices other) {
            if (other is null) return;
            // Appends the other message's lines after the existing ones rather than replacing
            // them. For example, merging 2 lines into a message holding 3 leaves 5.
            list_.Add((IEnumerable<Line2D>)other.list_);
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input) {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or of the current length limit, which ends
            // the loop.
            while ((tag = input.ReadTag()) != 0) {
                // Wire type 4 marks the end of a group; returning here hands control back when
                // this message is being read as a group.
                if ((tag & 7) == 4) return;
                if (tag == 10) {
                    // Each tag-10 entry adds one element, so repeated occurrences accumulate
                    // across the input.
                    list_.AddEntriesFrom(ref input, _repeated_list_codec);
                } else {
                    // Any other tag is kept as an unknown field rather than rejected. This
                    // includes field 1 sent with a different wire type.
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                }
            }
        }
    }

    /// <summary>
    /// Same layout and wire behavior as Line2DIndices, but with Line3D elements and descriptor
    /// index 29.
    /// </summary>
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class Line3DIndices : IMessage<Line3DIndices>, IMessage, IEquatable<Line3DIndices>, IDeepCloneable<Line3DIndices>, IBufferMessage {
        private static readonly MessageParser<Line3DIndices> _parser = new MessageParser<Line3DIndices>(() => new Line3DIndices());
        /// <summary>
        /// Tag 10 again: field 1, length-delimited, with each element parsed by Line3D.Parser.
        /// </summary>
        private static readonly FieldCodec<Line3D> _repeated_list_codec = FieldCodec.ForMessage(10, Line3D.Parser);

        private UnknownFieldSet _unknownFields;

        public const int ListFieldNumber = 1;
        private readonly RepeatedField<Line3D> list_ = new RepeatedField<Line3D>();

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageParser<Line3DIndices> Parser => _parser;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor => EvoReflection.Descriptor.MessageTypes[29];

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line3DIndices() {
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line3DIndices(Line3DIndices other) : this() {
            // The list is cloned rather than shared, so edits to the copy leave the original
            // untouched.
            list_ = other.list_.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line3DIndices Clone() => new Line3DIndices(this);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public RepeatedField<Line3D> List => list_;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override bool Equals(object other) => Equals(other as Line3DIndices);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public bool Equals(Line3DIndices other) {
            if (other is null) return false;
            if (ReferenceEquals(other, this)) return true;
            if (!list_.Equals(other.list_)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            int hash = 1;
            hash ^= list_.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output) {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output) {
            // Lines are written in list order with one tag per element; an empty list contributes
            // zero bytes.
            list_.WriteTo(ref output, _repeated_list_codec);
            _unknownFields?.WriteTo(ref output);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public int CalculateSize() {
            int size = list_.CalculateSize(_repeated_list_codec);
            if (_unknownFields != null) size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(Line3DIndices other) {
            if (other is null) return;
            // Appends rather than replaces, so merging accumulates lines from both messages.
            list_.Add((IEnumerable<Line3D>)other.list_);
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input) {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                if ((tag & 7) == 4) return;
                if (tag == 10) {
                    // Repeated tag-10 entries each add one Line3D to the end of the list.
                    list_.AddEntriesFrom(ref input, _repeated_list_codec);
                } else {
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                }
            }
        }
    }
}
