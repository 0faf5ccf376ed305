/*
 * Parameterless request that defines only its activity id and the uCompassUrl reply type.
 */
using System;

//! <summary>
//! コンパスURL取得
//! </summary>
public class APIRequestSystemGetCompassUrl : APIRequestBase
{
	public override string  activityId { get { return "000301"; } }
    public override Type responseType { get { return typeof(uCompassUrl); } }
}
