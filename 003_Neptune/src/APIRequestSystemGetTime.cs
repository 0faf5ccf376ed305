/*
 * Parameterless request that names uTime as its reply type and sends no fields.
 */
using System;

//! <summary>
//! サーバー日付取得
//! </summary>
public class APIRequestSystemGetTime : APIRequestBase
{
    public override string activityId { get { return "000500"; } }
    public override Type responseType { get { return typeof(uTime); } }


}
