/*
 * Subclass of UIPartsEventQuestBase that adds nothing; all of its behavior comes from the base.
 */
using UnityEngine;

public class UIPartsEventErrandRodoriQuest : UIPartsEventQuestBase
{
}
