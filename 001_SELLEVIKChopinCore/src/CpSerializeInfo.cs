/*
 * Pairs an analysed data type with its fields, listed in packing order.
 */
using System;
using System.Collections.Generic;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// 解析済みの型情報 (型と格納順のフィールド一覧).
    /// </summary>
    internal struct CpSerializeInfo
    {
        public Type DataType;
        public List<CpFieldInfo> FieldList;
    }
}
