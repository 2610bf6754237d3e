namespace Ixtador.Impl
{
    /// <summary>
    /// Transitioning from numeric only, begin to describe the ID more explicitly as a context's type and id.
    /// </summary>
    public struct ResultContext
    {
        public int Type;
        public uint ID;
        /// <summary>
        /// Two contexts are equal only when both Type and ID match, so the same ID under a
        /// different Type stays distinct.
        /// </summary>
        public bool Equals(ResultContext other)
        {
            return this.Type == other.Type && this.ID == other.ID;
        }
        public static bool operator ==(ResultContext first, ResultContext second)
        {
            return first.Equals(second);
        }
        public static bool operator !=(ResultContext first, ResultContext second)
        {
            return !(first == second);
        }
        public override bool Equals(object obj)
        {
            // Returns false for null or for any boxed value that is not a ResultContext.
            return obj is ResultContext && this.Equals((ResultContext)obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
