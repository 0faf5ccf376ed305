/*
 * Drives one card icon in the battle view: SetData stores a deck entry and starts loading its card
 * image, and the three flash methods switch overlay objects on or off from that entry's flags.
 * ApplyParam always calls Reset before the asynchronous load, so a reused icon drops the previous
 * card's texture and glows and returns to the dimmed idle look, with only the black effect on. The
 * flash methods read _deckData, so SetData must have run first, and each one does nothing while
 * the component is inactive or disabled. Every overlay object is null-checked, so any of them may
 * be left unassigned.
 */
using UnityEngine;

public class UIPartsBattleCardIcon : MonoBehaviour {
    [SerializeField] public UITexture textureIcon;
    [SerializeField] GameObject WhiteEffect;
    [SerializeField] GameObject BlackEffect;
    [SerializeField] GameObject RaidKillerIcon;
    [SerializeField] GameObject RaidKillerGlow;
    [SerializeField] GameObject WhiteFlash;
    [SerializeField] GameObject RedFlash;

    uBattleDeckData _deckData;  // このパーツで表示しているデータ

#region Initialalize

    /// <summary>
    /// パラメータを渡す
    /// </summary>
    /// <param name="_data"> バトルデッキ </param>
    public void SetData( uBattleDeckData _data ) {
        // The stored entry is what every later flash call reads, so replacing it here also re-runs
        // the reset and the image reload.
        _deckData = _data;
        ApplyParam();
    }

    public void Reset() {
		// カードアイコン
		textureIcon.mainTexture = null;

		if (WhiteEffect) {
			WhiteEffect.SetActive(false);
		}

		if (BlackEffect) {
			BlackEffect.SetActive(true);
		}

		if (RaidKillerIcon) {
			RaidKillerIcon.SetActive(false);
		}
	
		if (RaidKillerGlow) {
			RaidKillerGlow.SetActive(false);
		}

		if (WhiteFlash) {
			WhiteFlash.SetActive(false);
		}

		if (RedFlash) {
			RedFlash.SetActive(false);
		}
	}

    void ApplyParam() {
        // リセット
        Reset();
        // カードアイコン
        RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync( _deckData.cardId, textureIcon, 
            x => textureIcon.mainTexture = x, true );
    }
#endregion    


    /// <summary>
    /// Neutral step: both white and black effects go off and only the white flash comes on; unlike
    /// Reset, the raid-killer objects and the red flash are left as they are.
    /// </summary>
    public void BaseFlash() {
        if (!this.isActiveAndEnabled) {
            return;
        }

        if (WhiteEffect) {
            WhiteEffect.SetActive(false);
        }

        if (BlackEffect) {
            BlackEffect.SetActive(false);
        }

        if (WhiteFlash) {
            WhiteFlash.SetActive(true);
        }
    }

    public void SkillFlash() {
        if (!this.isActiveAndEnabled) {
            return;
        }

        if(WhiteEffect) {
            WhiteEffect.SetActive(_deckData.skillActivateFlg);
        }

        if(BlackEffect) {
            BlackEffect.SetActive(!_deckData.skillActivateFlg);
        }

        // A skill that fires on a raid-killer card shows the raid-killer icon, glow and red flash
        // in place of the white flash; any other firing skill shows white; no skill clears both
        // flashes. Example: skillActivateFlg true and raidKillerFlg false gives WhiteEffect on,
        // BlackEffect off and WhiteFlash on.
        if (_deckData.skillActivateFlg) {
            if (_deckData.raidKillerFlg) {
                if (RaidKillerIcon) {
                    RaidKillerIcon.SetActive(true);
                }
                if (RaidKillerGlow) {
                    RaidKillerGlow.SetActive(true);
                }
                if(RedFlash) {
                    RedFlash.SetActive(true);
                }

                if (WhiteFlash) {
                    WhiteFlash.SetActive(false);
                }
            }
			else if(WhiteFlash) {
					WhiteFlash.SetActive(true);
			}
		} else {
            if (RedFlash) {
                RedFlash.SetActive(false);
            }

            if (WhiteFlash) {
                WhiteFlash.SetActive(false);
            }
        }
	}

	public void WeakFlash() {
        if (!this.isActiveAndEnabled) {
            return;
        }

        if(WhiteEffect) {
            WhiteEffect.SetActive(_deckData.weakFlg);
        }

        if(BlackEffect) {
            BlackEffect.SetActive(!_deckData.weakFlg);
        }

        // A weak card keeps the red flash only when its raid-killer skill also fired, so that
        // highlight survives this step; other weak cards flash white. The raid-killer icon and
        // glow are not touched here.
        if (_deckData.weakFlg) {
            if (_deckData.skillActivateFlg && _deckData.raidKillerFlg) {
                if(WhiteFlash) {
                    WhiteFlash.SetActive(false);
                }
                if (RedFlash) {
                    RedFlash.SetActive(true);
                }
            }
			else {
                if (RedFlash) {
                    RedFlash.SetActive(false);
                }
                if (WhiteFlash) {
                    WhiteFlash.SetActive(true);
                }
            }
		} else {
            if (RedFlash) {
                RedFlash.SetActive(false);
            }

            if (WhiteFlash) {
                WhiteFlash.SetActive(false);
            }

        }
	}
}
