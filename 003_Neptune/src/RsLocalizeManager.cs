/*
 * Replaces <tag> markers in text with entries from a static dictionary, repeating until none
 * remain so entries may nest tags; unknown tags become a bracketed undifined marker.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

[ExecuteInEditMode]
public class RsLocalizeManager: RsSingleton<RsLocalizeManager>
{
	static Regex r = new Regex("<(?<tag>[^>]*)?>");
	void	StopWatch(string name, System.Action act)
	{
		System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
		sw.Start();
		act();
		sw.Stop();
		// Ticks over Frequency gives seconds; for example 20000 ticks at 10,000,000 per second is
		// 2 ms.
		float ms = (float)sw.ElapsedTicks / System.Diagnostics.Stopwatch.Frequency * 1000f;
		LogHelper.Log(string.Format("[sw:y]<b>{0}</b> -> <i>{1:0.000}ms</i>", name, ms));
	}
	
	public static string	Localize(string text, string lang)
	{
		if(RsSingleton<RsLocalizeManager>.Instance == null)
		{
			return text;
		}
		StringBuilder	builder = new StringBuilder(text, 256);
		MatchCollection	mc =	r.Matches(builder.ToString());
		// Passes repeat until no marker remains: <text3> first becomes five markers, the next pass
		// resolves them, text6 to its undifined marker, which has no angle brackets and so stops
		// the loop.
		while(0 < mc.Count)
		{
			foreach(Match m in mc)
			{
				builder	=	builder.Replace(m.Value, LocalizeTag(m.Groups["tag"].Value, lang));
			}
			mc =	r.Matches(builder.ToString());
		}
		return	builder.ToString();
	}
	
	/// <summary>
	/// タグだけ(<>囲み無し）のローカライズ後文字列を取得する
	/// </summary>
	static string	LocalizeTag(string tag, string lang)
	{
		return	dic.ContainsKey(tag) ? dic[tag] : "["+tag+":undifined]";
	}			  
	
	public static Dictionary<string, string>	dic =  
		new Dictionary<string, string>()
	{
		{"text1",							"歩く"},
		{"text2",							"走る"},
		{"text3",							"<text1>:<text2>:<text1>:<text2>:<text6>"},
		{"material_execute_num_infinite",	"無し"},
		{"material_execute_num_limit",		"回"},
		{"material_target_range0",		"自分"},
		{"material_target_range1",		"敵1人"},
		{"material_target_range2",		"敵複数"},
	};
}
