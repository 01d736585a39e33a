/*
 * Pairs a typed value with its result status.
 */
using Lorlatra.Layout.Types;

namespace Lorlatra.Layout.Models
{
    public class CvResult<T>
    {
        public CvResultType Result { get; set; }
        public T Value { get; set; }
    }
}
