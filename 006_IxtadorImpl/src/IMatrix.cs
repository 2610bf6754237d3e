/*
 * Contract for a matrix of doubles with indexed element access, a native data pointer, equality
 * checks against matrices and 2D arrays, and arithmetic that takes operands as arguments rather
 * than returning new matrices.
 */
namespace Ixtador.Impl
{
    public interface IMatrix
    {
        IMatrix Clone();

        double this[int row,int column] { get; set; }
        int Rows { get; }
        int Columns { get; }
        /// <summary>
        /// Data hands out a native pointer to the storage, and Wrap takes such a pointer.
        /// </summary>
        nint Data();

        double[,] As2DArray();

        bool Equals(IMatrix matrix);
        bool Equals(double[,] array2D);
        new bool Equals(object matrix);
        int GetHashCode();
        void Assign(IMatrix matrix);

        void Assign(double[,] matrix);
        void AssignTranspose(IMatrix matrix);

        void Wrap(nint data);

        /// <summary>
        /// Two-operand forms take both sides as arguments, while the single-matrix forms name their
        /// argument rhs.
        /// </summary>
        void Multiply(IMatrix lhs, IMatrix rhs);
        void Multiply(double scalar);
        void Divide(double scalar);
        void Add(IMatrix lhs, IMatrix rhs);
        void Add(IMatrix rhs);
        void Add(double scalar);
        void Subtract(IMatrix lhs, IMatrix rhs);
        void Subtract(IMatrix rhs);
        void Subtract(double scalar);
        void TensorCross(IMatrix lhs, IMatrix rhs);
        void Transpose();
        void Zero();
        double Dot(IMatrix matrix);
    }
}
