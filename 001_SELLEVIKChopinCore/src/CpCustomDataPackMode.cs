namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// ユーザーデータ (クラス) の格納方法.
    /// </summary>
    public enum CpCustomDataPackMode
    {
        /// <summary>ヘッダなしで値のみを順に格納.</summary>
        None,
        /// <summary>配列として値を順に格納.</summary>
        Array,
        /// <summary>フィールド名と値のマップとして格納.</summary>
        Map,
        /// <summary>マップとして格納し, 長さは常に32bitで書く旧形式.</summary>
        Older,
    }
}
