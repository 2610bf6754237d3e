/*
 * Defines two protobuf messages that describe a line by two unsigned 64-bit values, Start and End;
 * Line2D adds a double, SignedDistToArcFromLineCenter, as field 3. Each field is written only when
 * non-zero, so a default value costs no bytes and reads back as zero. CalculateSize repeats the
 * same checks, so the length prefix that Line2DIndices or Line3DIndices writes for each element
 * matches the bytes produced. Parsing dispatches on the full tag and sets the matching field. Tags
 * it does not recognize are stored as unknown fields and written back after the known ones.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace BranoTro.EvoService.V1 {
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class Line2D : IMessage<Line2D>, IMessage, IEquatable<Line2D>, IDeepCloneable<Line2D>, IBufferMessage {
        /// <summary>
        /// Shared parser that creates an empty Line2D and merges input into it. Line2DIndices uses
        /// it through its field codec to read every list element.
        /// </summary>
        private static readonly MessageParser<Line2D> _parser = new MessageParser<Line2D>(() => new Line2D());

        /// <summary>
        /// Null until a field with an unrecognized tag is read or merged; it is then kept and
        /// written back out.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        public const int StartFieldNumber = 1;
        /// <summary>
        /// Encoded as a varint under field 1. Zero is the default and is never written, so an unset
        /// Start and a Start of 0 cannot be told apart.
        /// </summary>
        private ulong start_;

        public const int EndFieldNumber = 2;
        private ulong end_;

        public const int SignedDistToArcFromLineCenterFieldNumber = 3;
        /// <summary>
        /// Encoded as a fixed 8-byte double under field 3; zero is the default and is omitted on
        /// output.
        /// </summary>
        private double signedDistToArcFromLineCenter_;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageParser<Line2D> Parser => _parser;

        /// <summary>
        /// Index 26 into the EvoReflection message types; it has to select this message's entry for
        /// reflection and JSON output to match.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor => EvoReflection.Descriptor.MessageTypes[26];

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line2D() {
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line2D(Line2D other) : this() {
            // All three fields are value types, so plain assignment fully copies them.
            start_ = other.start_;
            end_ = other.end_;
            signedDistToArcFromLineCenter_ = other.signedDistToArcFromLineCenter_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line2D Clone() => new Line2D(this);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public ulong Start {
            get => start_;
            set => start_ = value;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public ulong End {
            get => end_;
            set => end_ = value;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public double SignedDistToArcFromLineCenter {
            get => signedDistToArcFromLineCenter_;
            set => signedDistToArcFromLineCenter_ = value;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override bool Equals(object other) => Equals(other as Line2D);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public bool Equals(Line2D other) {
            if (other is null) return false;
            if (ReferenceEquals(other, this)) return true;
            if (Start != other.Start || End != other.End) return false;
            // Compares the raw bit patterns of the doubles. A NaN equals a NaN with identical
            // bits, while 0.0 and -0.0 count as different.
            if (!ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SignedDistToArcFromLineCenter, other.SignedDistToArcFromLineCenter)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            int hash = 1;
            // Zero-valued fields are skipped, matching their omission on the wire, so a default
            // field adds nothing to the hash.
            if (Start != 0UL) hash ^= Start.GetHashCode();
            if (End != 0UL) hash ^= End.GetHashCode();
            if (SignedDistToArcFromLineCenter != 0D) hash ^= ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SignedDistToArcFromLineCenter);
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
            // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0 = 8.
            if (Start != 0UL) {
                output.WriteRawTag(8);
                output.WriteUInt64(Start);
            }
            if (End != 0UL) {
                // Tag 16 is field 2 as a varint: (2 << 3) | 0 = 16.
                output.WriteRawTag(16);
                output.WriteUInt64(End);
            }
            // -0.0 also compares equal to 0D and is skipped, while NaN compares unequal and is
            // written.
            if (SignedDistToArcFromLineCenter != 0D) {
                // Tag 25 is field 3 with wire type 1 (64-bit fixed): (3 << 3) | 1 = 25. The double
                // follows as 8 bytes.
                output.WriteRawTag(25);
                output.WriteDouble(SignedDistToArcFromLineCenter);
            }
            // Unknown fields are written after the known ones, so they are carried through even
            // though this class cannot interpret them.
            _unknownFields?.WriteTo(ref output);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public int CalculateSize() {
            int size = 0;
            // One tag byte plus the varint length. For example, Start = 300 needs 2 varint bytes,
            // giving 3, and the largest ulong needs 10, giving 11.
            if (Start != 0UL) size += 1 + CodedOutputStream.ComputeUInt64Size(Start);
            if (End != 0UL) size += 1 + CodedOutputStream.ComputeUInt64Size(End);
            // One tag byte plus a fixed 8 bytes; a double's size never depends on its value.
            if (SignedDistToArcFromLineCenter != 0D) size += 1 + 8;
            if (_unknownFields != null) size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(Line2D other) {
            if (other is null) return;
            // Zero values in the other message are ignored, so merging can set a field but never
            // clear it back to 0. Clearing requires assigning the property directly.
            if (other.Start != 0UL) Start = other.Start;
            if (other.End != 0UL) End = other.End;
            if (other.SignedDistToArcFromLineCenter != 0D) SignedDistToArcFromLineCenter = other.SignedDistToArcFromLineCenter;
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
                // Wire type 4 ends a group, so parsing stops here when this message was opened as
                // a group.
                if ((tag & 7) == 4) return;
                switch (tag) {
                    case 8:
                        // A later occurrence of the same tag overwrites an earlier one, so the
                        // last value in the input wins.
                        Start = input.ReadUInt64();
                        break;
                    case 16:
                        End = input.ReadUInt64();
                        break;
                    case 25:
                        SignedDistToArcFromLineCenter = input.ReadDouble();
                        break;
                    default:
                        // Any other tag, or a known field number sent with an unexpected wire
                        // type, is preserved as unknown rather than rejected.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same as Line2D without field 3, so a Line3D carries only Start and End; it uses descriptor
    /// index 28 and is parsed for each element of Line3DIndices.
    /// </summary>
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class Line3D : IMessage<Line3D>, IMessage, IEquatable<Line3D>, IDeepCloneable<Line3D>, IBufferMessage {
        private static readonly MessageParser<Line3D> _parser = new MessageParser<Line3D>(() => new Line3D());

        private UnknownFieldSet _unknownFields;

        public const int StartFieldNumber = 1;
        private ulong start_;

        public const int EndFieldNumber = 2;
        private ulong end_;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageParser<Line3D> Parser => _parser;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor => EvoReflection.Descriptor.MessageTypes[28];

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line3D() {
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line3D(Line3D other) : this() {
            start_ = other.start_;
            end_ = other.end_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Line3D Clone() => new Line3D(this);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public ulong Start {
            get => start_;
            set => start_ = value;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public ulong End {
            get => end_;
            set => end_ = value;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override bool Equals(object other) => Equals(other as Line3D);

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public bool Equals(Line3D other) {
            if (other is null) return false;
            if (ReferenceEquals(other, this)) return true;
            // Equal only when both varint fields match and the unknown fields are equal.
            if (Start != other.Start || End != other.End) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            int hash = 1;
            // Zero fields are left out of the hash, consistent with their omission on the wire.
            if (Start != 0UL) hash ^= Start.GetHashCode();
            if (End != 0UL) hash ^= End.GetHashCode();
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
            // Tag 8 for field 1 and tag 16 for field 2, both varints; zero values are not written.
            if (Start != 0UL) {
                output.WriteRawTag(8);
                output.WriteUInt64(Start);
            }
            if (End != 0UL) {
                output.WriteRawTag(16);
                output.WriteUInt64(End);
            }
            _unknownFields?.WriteTo(ref output);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public int CalculateSize() {
            int size = 0;
            // Each present field costs one tag byte plus its varint length, e.g. End = 5 costs 1 +
            // 1 = 2 bytes.
            if (Start != 0UL) size += 1 + CodedOutputStream.ComputeUInt64Size(Start);
            if (End != 0UL) size += 1 + CodedOutputStream.ComputeUInt64Size(End);
            if (_unknownFields != null) size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(Line3D other) {
            if (other is null) return;
            // Zero values in the other message leave this message's fields unchanged.
            if (other.Start != 0UL) Start = other.Start;
            if (other.End != 0UL) End = other.End;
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
                // Ends parsing at an end-group tag, the same as in Line2D.
                if ((tag & 7) == 4) return;
                switch (tag) {
                    case 8:
                        Start = input.ReadUInt64();
                        break;
                    case 16:
                        End = input.ReadUInt64();
                        break;
                    // A tag-25 double sent to a Line3D lands here and is kept as an unknown field.
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }
}
