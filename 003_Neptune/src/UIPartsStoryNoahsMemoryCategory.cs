/*
 * Category button for the memory screen. Boot loads the category image when the master list has
 * that category and stores the click callback and id. OnClick passes the id to the callback, and
 * does nothing if none was given.
 */
using System;
using UnityEngine;

public class UIPartsStoryNoahsMemoryCategory : MonoBehaviour
{
    [SerializeField]
    private UITexture texture;
    private Action<int> callback;
    private int categoryId;

    public void Boot(Action<int> callback, int categoryId)
    {
        StoryLocalMovieCategoryData movieCateData = masterDataManager.Instance.MasterStoryLocalMovieCategoryList.Find(x=>x.StoryLocalMovieCategory == categoryId);
        if(movieCateData != null)
        {
            RsSingleton<RsAssetManager>.Instance.LoadStoryNoahMemoryCategory(movieCateData.BundleName, (x)=>
            {
                texture.material = x;
            });
        }

        this.callback = callback;
        this.categoryId = categoryId;
    }

    void OnClick()
    {
        if(callback != null)
        {
            callback(categoryId);
        }
    }
}
