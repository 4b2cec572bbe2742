// Stand-in for ScottGarland.BigInteger, a BigInteger library, replaced: it hands the arithmetic on to System.Numerics.BigInteger.
using System.Globalization;

namespace ScottGarland
{
    /// <summary>
    /// Wraps a System.Numerics.BigInteger: each operator unwraps both sides, computes with the
    /// framework type and rewraps the result, and parsing and ToString use the invariant culture.
    /// </summary>
    public struct BigInteger
    {
        readonly System.Numerics.BigInteger value;

        BigInteger(System.Numerics.BigInteger value) => this.value = value;

        public BigInteger(string digits) => value = System.Numerics.BigInteger.Parse(digits, CultureInfo.InvariantCulture);

        public BigInteger(long number) => value = number;

        public static implicit operator BigInteger(long number) => new BigInteger(number);

        public static BigInteger operator +(BigInteger a, BigInteger b) => new BigInteger(a.value + b.value);
        public static BigInteger operator -(BigInteger a, BigInteger b) => new BigInteger(a.value - b.value);
        public static BigInteger operator *(BigInteger a, BigInteger b) => new BigInteger(a.value * b.value);
        public static BigInteger operator /(BigInteger a, BigInteger b) => new BigInteger(a.value / b.value);
        public static bool operator <(BigInteger a, BigInteger b) => a.value < b.value;
        public static bool operator >(BigInteger a, BigInteger b) => a.value > b.value;
        public static bool operator <=(BigInteger a, BigInteger b) => a.value <= b.value;
        public static bool operator >=(BigInteger a, BigInteger b) => a.value >= b.value;

        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
    }
}
