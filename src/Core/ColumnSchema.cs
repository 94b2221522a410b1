/*
 * Holds the metadata for one table column: its name, a database type of type T1, an optional
 * length and scale, whether null is allowed, and a default value of type T2. It also holds an
 * optional integer lower and upper bound, each with a flag for whether the bound value itself is
 * allowed. The constructor sets every value and each property can replace it; the class only
 * stores the values and checks none of them.
 */
using System.Data;

namespace Taldario.Core
{
    public class ColumnSchema<T1, T2> :
        IColumnSchema<T1>
    {
        private string zName = "";
        private T1 zDbType;
        private int? zLength;
        private int? zScale;
        private bool zAllowNull = false;
        private T2 zDefaultValue;
        private int? zMinValue;
        private bool zAllowEqualOfMinValue = false;
        private int? zMaxValue;
        private bool zAllowEqualOfMaxValue = false;
        
        public string Name
        {
            get { return zName; }
            set
            {
                zName = value;
            }
        }
        public T1 DbType
        {
            get
            {
                return zDbType;
            }
            set
            {
                zDbType = value;
            }
        }
        public int? Length
        {
            get { return zLength; }
            set
            {
                zLength = value;
            }
        }
        public int? Scale
        {
            get
            {
                return zScale;
            }
            set
            {
                zScale = value;
            }
        }
        public bool AllowNull
        {
            get
            {
                return zAllowNull;
            }
            set
            {
                zAllowNull = value;
            }
        }
        public T2 DefaultValue
        {
            get
            {
                return zDefaultValue;
            }
            set
            {
                zDefaultValue = value;
            }
        }
        /// <summary>
        /// Explicit implementation for IColumnSchema&lt;T1&gt;, which exposes the default as object
        /// so callers need not know T2. A value-type T2 is boxed on each read.
        /// </summary>
        object IColumnSchema<T1>.DefaultValue
        {
            get
            {
                return zDefaultValue;
            }
        }
        public int? MinValue
        {
            get
            {
                return zMinValue;
            }
            set
            {
                zMinValue = value;
            }
        }
        public bool AllowEqualOfMinValue
        {
            get
            {
                return zAllowEqualOfMinValue;
            }
            set
            {
                zAllowEqualOfMinValue = value;
            }
        }
        public int? MaxValue
        {
            get
            {
                return zMaxValue;
            }
            set
            {
                zMaxValue = value;
            }
        }
        public bool AllowEqualOfMaxValue
        {
            get
            {
                return zAllowEqualOfMaxValue;
            }
            set
            {
                zAllowEqualOfMaxValue = value;
            }
        }

        /// <summary>
        /// Argument order differs from field order: defaultValue comes before allowNull, and each
        /// bound is followed by its own flag for allowing the bound value. Positional calls must
        /// follow this list.
        /// </summary>
        public ColumnSchema(string name, T1 dbType, int? inLength, int? scale, T2 defaultValue, bool allowNull, int? minValue, bool allowEqualOfMinValue, int? maxValue, bool allowEqualOfMaxValue)
        {
            zName = name;
            zDbType = dbType;
            zLength = inLength;
            zScale = scale;
            zDefaultValue = defaultValue;
            zAllowNull = allowNull;
            zMinValue = minValue;
            zMaxValue = maxValue;
            zAllowEqualOfMinValue = allowEqualOfMinValue;
            zAllowEqualOfMaxValue = allowEqualOfMaxValue;
        }

        /// <summary>
        /// Returns the column name, so the schema appears by name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

    }
}
