/*
 * Shows one card for a series id. SetView uses the user's held card for Id if there is one, and
 * otherwise the first master card of that series. It then starts the image load and sets the name
 * text. IsLoadTexture turns true when the load callback returns, even with no material, so callers
 * can wait for it before calling StartAnimation.
 */
using UnityEngine;

public class UIDialogEvoFountainNew : UIDialog
{
	[SerializeField] UITexture itemTexture;
	[SerializeField] TMPro.TextMeshPro armNameTextMesh;
	[SerializeField] UITransition transition;
	int id;
	bool isLoadTexture = false;

	public int Id { get { return this.id; } set { this.id = value; } }
	public bool IsLoadTexture { get { return isLoadTexture; } }

	public void SetView()
	{
		uUserCard userCard = masterDataManager.Instance.GetSpecialUserCardBySeriesId(this.id);
		CardData card = null;

		if (userCard == null)
		{
			//保持カードデータが無い時は該当進化IDからデータ取得
			var cardList = masterDataManager.Instance.GetCardListBySeriesId(this.id);
			if (cardList.Count <= 0)
			{
				// With no card found, no load is started and IsLoadTexture stays false.
				return;
			}
			
			card = cardList[0];
		}
		else
		{
			card = masterDataManager.Instance.GetCardData(userCard.cardId);
		}

		RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(card.CardId, itemTexture, x =>
		{
			if (x != null && itemTexture != null)
			{
				itemTexture.material = x;
			}

			isLoadTexture = true;
		});

		if (armNameTextMesh != null)
		{
			armNameTextMesh.text = card.Name;
		}
	}

	public void StartAnimation()
	{
		transition.Show();
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
