/*
 * One row of the user level table; DumpLog only calls the base, so it logs the same as
 * response_BASE.
 */
using System;

/// <summary>
/// ユーザー経験値のマスターデータ.
/// </summary>
[Serializable]
public class UserExperienceData : response_BASE
{
    public int UserExperienceId; // ID

	public int Level;           // 次のレベル
	public int ExperienceNum;   // 次のレベルに必要な経験値
	public int Version;

    public override void DumpLog()
    {
        base.DumpLog();
    }
}
