/*
 * Declares a field attribute that carries a storage name and order for serialization, plus two
 * internal holders: CpFieldInfo pairs a reflected field with its order and name, and
 * CpAnalyzedTable maps a type to its CpSerializeInfo. All three attribute constructors end in the
 * same two assignments, so [CpSerializeField("hp")] gives Order int.MaxValue with Name "hp", and
 * [CpSerializeField(3)] gives Order 3 with a null Name.
 */
using System;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// シリアライズ用変数属性クラス.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CpSerializeFieldAttribute : Attribute
    {
        /// <summary>
        /// 名前.
        /// </summary>
        private string name_;

        /// <summary>
        /// 格納番号.
        /// </summary>
        private int order_;

        /// <summary>
        /// 名前を設定するコンストラクタ.
        /// </summary>
        /// <param name="name">格納名.</param>
        public CpSerializeFieldAttribute(string name)
            : this(int.MaxValue, name)
        {
        }

        /// <summary>
        /// 順序を設定するコンストラクタ.
        /// </summary>
        /// <param name="order">格納順序.</param>
        public CpSerializeFieldAttribute(int order)
            : this(order, null)
        {
        }

        /// <summary>
        /// 名前と順序を設定するコンストラクタ.
        /// </summary>
        /// <param name="order">格納順序.</param>
        /// <param name="name">格納名.</param>
        public CpSerializeFieldAttribute(int order, string name)
        {
            order_ = order;
            name_ = name;
        }

        /// <summary>
        /// 名前を取得.
        /// </summary>
        public string Name
        {
            get
            {
                return name_;
            }
        }

        /// <summary>
        /// 順序を取得.
        /// </summary>
        public int Order
        {
            get
            {
                return order_;
            }
        }
    }

    internal class CpFieldInfo
    {
        public int Order;
        public System.Reflection.FieldInfo FieldInfo;
        /// <summary>
        /// Starts as an empty string, unlike the attribute's Name, which is null when only an order
        /// was given.
        /// </summary>
        public string Name = string.Empty;       // デフォルト名は空文字列.
    }

    internal class CpAnalyzedTable : System.Collections.Generic.Dictionary<Type, CpSerializeInfo>
    {
        /// <summary>
        /// The capacity only presizes the underlying Dictionary and does not limit how many types
        /// it can hold.
        /// </summary>
        public CpAnalyzedTable(int capacity)
            : base(capacity)
        {
        }
    }
}
