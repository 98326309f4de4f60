/*
 * Builds 64-bit ids from an object type in the high bits and a per-type counter in the low 40
 * bits, with a lock so concurrent callers of GenerateGUID get distinct serials.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 唯一Id生成器：按对象类型分别计数，高位是对象类型，低位是该类型的序号，同一进程内不重复
    /// </summary>
    public class GuidGenerator
    {
        /// <summary>
        /// 序号占的位数
        /// </summary>
        private const int SerialBits = 40;

        private const long SerialMask = (1L << SerialBits) - 1;

        private readonly object _lock = new object();

        private readonly Dictionary<ObjectType, long> _serials = new Dictionary<ObjectType, long>();

        /// <summary>
        /// 生成某类对象的新Id
        /// </summary>
        public long GenerateGUID(ObjectType objectType)
        {
            lock (_lock)
            {
                long serial;
                _serials.TryGetValue(objectType, out serial);
                // Example: the first id for type 2 is (2 << 40) | 1 = 2199023255553; when the
                // counter passes the 40-bit mask it wraps to 0, and 0 is skipped so serials
                // restart at 1.
                serial = (serial + 1) & SerialMask;
                if (0 == serial)
                {
                    serial = 1;
                }

                _serials[objectType] = serial;
                return ((long)objectType << SerialBits) | serial;
            }
        }
    }
}
