using System;

namespace MitaBex
{
    /// <summary>Extension methods on arrays.</summary>
    public static class ArrayExtensions
    {
        /// <summary>A new array holding f of each element, in order.</summary>
        public static TOut[] Convert_<TIn, TOut>(this TIn[] array, Func<TIn, TOut> f) => Array.ConvertAll(array, x => f(x));
    }
}
