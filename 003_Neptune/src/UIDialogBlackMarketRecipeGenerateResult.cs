/*
 * Clears every child from the grid when the dialog opens and repositions it; a child is moved
 * under the dialog before Destroy so the grid no longer counts it.
 */
using UnityEngine;
using System.Collections;

public class UIDialogBlackMarketRecipeGenerateResult : UIDialog {

	[SerializeField] private UIGrid gridListParent;

	protected override IEnumerator Init()
	{
		CreateList();
		yield break;
	}
	
	
	private void CreateList()
	{
		foreach( Transform tf in gridListParent.GetChildList() )
	     {
			tf.parent = this.gameObject.transform;
	        GameObject.Destroy( tf.gameObject );
	     }
		gridListParent.Reposition();
	}
	
	
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
