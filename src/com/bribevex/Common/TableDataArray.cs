/*
 * Reads a bounded run of repeated elements from one table line and keeps the valid ones. MapData
 * fills a single scratch element and stores it when Valid, then creates a new scratch for the next
 * slot. On an invalid slot it either skips the remaining slots' fields or moves on to the next
 * slot.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
	public class TableDataArray<T> : ICloneable
        where T: class, ITableDataArrayElement, new()
	{
        /// <summary>
        /// Number of slots the line reserves for this array; it decides how many fields are read or
        /// skipped.
        /// </summary>
        private int _maxCount;
        
        public readonly List<T> Elements = new List<T>();

        /// <summary>
        /// Scratch element. After a valid read it is handed to Elements and replaced; after an
        /// invalid read it is reused.
        /// </summary>
        private T _mapElement = new T();

        public TableDataArray(int maxCount)
		{
			_maxCount = maxCount;
		}
		
        /// <summary>
        /// The number of given elements becomes the slot count.
        /// </summary>
        protected TableDataArray(List<T>elements)
		{
			Elements.AddRange(elements);
			_maxCount = Elements.Count;
		}

        public virtual void MapData(ITableSerializer s, int lineIndex, bool isStopAfterInvalid = true)
		{
			// i is incremented before the body, so inside the loop it runs from 1 to _maxCount.
			for (int i = 0; i++ < _maxCount; )
			{
				try
				{
                    _mapElement.MapData(s, lineIndex);
                    if (!_mapElement.Valid)
					{
						if (isStopAfterInvalid)
						{
							// Skips the slots after the current one so the serializer ends past
							// this array. With _maxCount 5 and slot 2 invalid, 3 slots are
							// skipped.
							for (int j = i; j < _maxCount; ++j)
							{
								_mapElement.SkipField(s, lineIndex);
							}
							break;
						}
						continue;
					}
					Elements.Add(_mapElement);
                    _mapElement = new T();
				}
				catch(Exception ex)
				{
					// An exception from reading or validating is logged and ends this array's
					// read; elements stored so far are kept.
					LogManager.LogException(ex);
					break;
				}
			}
		}

		public void SkipField(ITableSerializer s, int lineIndex)
		{
			for (int i = 0; i < _maxCount; ++i)
			{
				_mapElement.SkipField(s, lineIndex);
			}
		}

        public int Count
		{
			get
			{
				return Elements.Count;
			}	
		}

        /// <summary>
        /// An out-of-range index returns null instead of throwing.
        /// </summary>
        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Elements.Count)
                {
                    return null;
                }
                return Elements[index];
            }
        }

		/// <summary>
		/// This is a shallow copy: the clone shares the same Elements list and scratch element.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// Appends the other array's elements, adds its slot count to this one, and returns this
		/// for chaining.
		/// </summary>
		public TableDataArray<T> AddRangle(TableDataArray<T> tableDataArray)
		{
			_maxCount += tableDataArray._maxCount;
			Elements.AddRange(tableDataArray.Elements);
			return this;
		}

		public void Clear(int maxCount)
		{
			_maxCount = maxCount;
			Elements.Clear();
		}
    }
}
