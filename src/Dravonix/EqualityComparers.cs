/*
 * Singleton comparers for dictionary keys. Each class names itself as TSelf so Singleton<TSelf>
 * hands out one shared instance, and both methods forward to EqualityComparer<T>.Default for that
 * key type.
 */
using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// Shared comparer for dictionary keys, so enum keys are compared without boxing.
    /// </summary>
    public class ValueEqualityComparer<TSelf, T> : Singleton<TSelf>, IEqualityComparer<T> where TSelf : class, new()
    {
        public bool Equals(T a, T b)
        {
            // For string this is ordinal equality; two nulls compare equal.
            return EqualityComparer<T>.Default.Equals(a, b);
        }

        public int GetHashCode(T value)
        {
            return EqualityComparer<T>.Default.GetHashCode(value);
        }
    }

    /// <summary>
    /// Pattern for a new key type: derive an empty class that names itself as TSelf and the key
    /// type as T.
    /// </summary>
    public class Int32EqualityComparer : ValueEqualityComparer<Int32EqualityComparer, int>
    {
    }

    public class stringEqualityComparer : ValueEqualityComparer<stringEqualityComparer, string>
    {
    }

    public class TutorialTypeEqualityComparer : ValueEqualityComparer<TutorialTypeEqualityComparer, TutorialType>
    {
    }

    public class CellTypeEqualityComparer : ValueEqualityComparer<CellTypeEqualityComparer, CellType>
    {
    }

    public class CellStateEqualityComparer : ValueEqualityComparer<CellStateEqualityComparer, CellState>
    {
    }

    public class MonsterPropertyChangeTypeEqualityComparer : ValueEqualityComparer<MonsterPropertyChangeTypeEqualityComparer, MonsterPropertyChangeType>
    {
    }
}
