namespace Ixritra.Client.Global.Extensions {
    public static class DoubleExtentions {
        /// <summary>
        /// NaN or either infinity is invalid. Any finite value, zero included, passes.
        /// </summary>
        public static bool IsInvalid(this double value) {
            return double.IsNaN(value) || double.IsInfinity(value);
        }
    }
}
