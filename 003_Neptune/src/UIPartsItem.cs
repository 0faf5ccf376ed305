/*
 * A tile for one item view category. Setting ItemViewCategory loads the category icon and writes
 * the category title, and tapping it opens the subcategory dialog for that category.
 */
using UnityEngine;

public class UIPartsItem : MonoBehaviour
{
		ItemData.eItemViewCategory m_ItemViewCategory;
	
		[SerializeField]
		UITexture Thumb;
		[SerializeField]
		UILabel LabelTitle;

		/// <summary>
		/// The property is write-only, and each assignment reloads the icon, even when the value is
		/// the same.
		/// </summary>
		public ItemData.eItemViewCategory ItemViewCategory {
				set {
						m_ItemViewCategory = value;
						// 表示情報（アイテム画像、テキスト）を更新する
						SetView ();
				}
		}

		/// <summary>
		/// 表示情報（アイテム画像、テキスト）を更新する
		/// </summary>
		void SetView ()
		{
		
				// item画像DL
				RsSingleton<RsAssetManager>.Instance.LoadItemViewCategoryIconImage ((int)m_ItemViewCategory, (x) => {
						Thumb.mainTexture = x;
				});
		
				// テキスト（アイテム種別名）更新
				switch (m_ItemViewCategory) {
				case ItemData.eItemViewCategory.RECOVERY:
						LabelTitle.text = "エリクサー";
						break;
				
				case ItemData.eItemViewCategory.RECIPE:      
						LabelTitle.text = "レシピ";
						break;
				
				case ItemData.eItemViewCategory.APPLE:          
						LabelTitle.text = "リンゴ";
						break;
				
				case ItemData.eItemViewCategory.ALLOY:
						LabelTitle.text = "合金";
						break;
				
				case ItemData.eItemViewCategory.SKILL_STONE:    
						LabelTitle.text = "スキル強化素材";
						break;
				
				case ItemData.eItemViewCategory.FULLMOON:
						LabelTitle.text = "フルムーン";
						break;
				
				case ItemData.eItemViewCategory.EVOLUTION:
						LabelTitle.text = "特殊進化素材";
						break;
				
				case ItemData.eItemViewCategory.TICKET:
						LabelTitle.text = "引換券";
						break;
				}
		}

		void OnClick_Button ()
		{
				UIDialogItemSubcategory dialog = RsGUIManager.ReqDialog<UIDialogItemSubcategory> ("Others/UIDialogItemSubcategory", true);
				dialog.ItemViewCategory = m_ItemViewCategory;
				// ItemViewCategory is assigned before Initialize so that the dialog sets itself up
				// for this category.
				dialog.Initialize ();
		}
}
