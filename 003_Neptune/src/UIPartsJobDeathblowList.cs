/*
 * Fills one special-move row: name, description padded to four lines, material-level note, the
 * icon and image chosen by ability type, and a raid marker when the ability is the job's default
 * skill.
 */
using System;
using UnityEngine;

public class UIPartsJobDeathblowList : MonoBehaviour
{
    [SerializeField]
    private UILabel labelAbilityName;
    [SerializeField]
    private UILabel labelAbilityDescription;
    [SerializeField]
    private UILabel labelAbilityDescriptionJLv;
    [SerializeField]
    private UITexture textureAbility;
    [SerializeField]
    private UITexture iconAbility;
    [SerializeField]
    private GameObject objRaidSkill;
    [SerializeField]
    private UICompositeToggle toggleAbilityType;


    /// <summary>
    /// job_data may be null, and then the raid marker is always hidden.
    /// </summary>
    public void SetData(AbilityData ability_data, JobData job_data)
    {
        toggleAbilityType.booleanValue = (ability_data.AbilityType == AbilityData.eType.Action) ? true : false;
        labelAbilityName.text = ability_data.AbilityTitle;
        labelAbilityDescription.text = ability_data.AbilityDetail;

        //説明文を4行分の高さに揃える
        int ability_dicrip_line = 4;
        // Padding compares the label height with four line heights: fontSize 22 and spacingY 4
        // give 26 per line and 104 for four lines, and a height of 52 gives count 2, so two
        // newlines are appended.
        int tmp_font_size = labelAbilityDescription.fontSize + labelAbilityDescription.spacingY; //フォントサイズ＋間隔

        if (labelAbilityDescription.height < tmp_font_size * ability_dicrip_line)
        {
            int count = labelAbilityDescription.height / tmp_font_size;
            for (int i = 0; i < ability_dicrip_line - count; i++)
            {
                labelAbilityDescription.text += "\n";
            }
        }

        labelAbilityDescriptionJLv.text = "※JLv." + ability_data.MaterialJobLevel + "でマテリアル化されます";

        // Action abilities get both an icon and a material; other types shift the name 70 units
        // left and show the original image instead.
        if (ability_data.AbilityType == AbilityData.eType.Action)
        {
            RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(ability_data.AbilityId, x =>
            {
                // In each asset load, a null result hides that texture's object.
                if (x != null)
                {
                    iconAbility.mainTexture = x;
                }
                else
                {
                    iconAbility.gameObject.SetActive(false);
                }
            });
            RsSingleton<RsAssetManager>.Instance.LoadAbilityMatAsync(ability_data.AbilityId, x =>
            {
                if (x != null)
                {
                    textureAbility.material = x;
                }
                else
                {
                    textureAbility.gameObject.SetActive(false);
                }
            });
        }
        else
        {
            //イベントスキルの場合
            RsUtil.AddLocalPosX(labelAbilityName.transform, -70);
            RsSingleton<RsAssetManager>.Instance.LoadAbilityOrgImageAsync(ability_data.AbilityId, x =>
            {
                if (x != null)
                {
                    textureAbility.mainTexture = x;
                }
                else
                {
                    textureAbility.gameObject.SetActive(false);
                }
            });
        }

        //RAIDスキルを設定されているものには下地を表示
        if (job_data != null)
        {
            // The marker shows only when this ability is the job's DefaultSkill.
            if (ability_data.AbilityId == job_data.DefaultSkill)
            {
                objRaidSkill.SetActive(true);
            }
            else
            {
                objRaidSkill.SetActive(false);
            }
        }
        else
        {
            objRaidSkill.SetActive(false);
        }
    }
}
