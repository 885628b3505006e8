/*
 * Keeps a per-type list of idle effect objects under one container and hands them out on request.
 * Awake registers this component as the static Instance and creates the container. Init or
 * InitPVPMode, run as coroutines, prewarm a number of objects for each effect type. ShowObject
 * takes an idle object or creates one, removes it from the idle list through ActiveObject, then
 * shows and optionally places it. EffectObject.DeactiveObject later returns the object through
 * DeactiveUnit, which parks it under the container again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectObjectPool : MonoBehaviour {
	static EffectObjectPool s_instance = null;
	public static EffectObjectPool Instance {
		get {
			return EffectObjectPool.s_instance;
		}
	}

	public Transform effect {
		get;
		private set;
	}

	private Dictionary<EffectType, List<EffectObject>> m_effectPool = new Dictionary<EffectType, List<EffectObject>>();

	void OnDestroy() {
		s_instance = null;
	}

	void Awake() {
		s_instance = this;

		//CreateContainer
		if ( effect == null ) {
			effect = new GameObject( "2_Effects" ).transform;
			effect.transform.parent = this.transform;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localRotation = Quaternion.identity;
			effect.transform.localScale = Vector3.one;
		}
	}


	/// <summary>
	/// Prewarms effects based on the player's loadout. The aura and storm effects are cached only
	/// when particular items are equipped, the others get fixed counts, and unlisted types get
	/// none. Types are walked by integer value from AttackAura up to, but not including, Amount.
	/// </summary>
	public IEnumerator Init() {
		int createCount = 0;

		for ( EffectType effectType = EffectType.AttackAura; effectType < EffectType.Amount; ++effectType ) {
			int cacheCount = 0;
			switch ( effectType ) {
				case EffectType.AttackAura:
					if ( User.myInfo.equipSlot.CheckItemEquip( 2006 ) ) {
						cacheCount = 6;
					} else {
						cacheCount = 0;
					}
				break;
				case EffectType.DefenseAura:
					if ( User.myInfo.equipSlot.CheckItemEquip( 2005 ) ) {
						cacheCount = 6;
					} else {
						cacheCount = 0;
					}
				break;
				case EffectType.ItemAura:
					if ( User.myInfo.equipSlot.CheckItemEquip( 2005 ) || User.myInfo.equipSlot.CheckItemEquip( 2006 ) ) {
						cacheCount = 1;
					} else {
						cacheCount = 0;
					}
				break;
				case EffectType.WindStorm:
                    if ( User.myInfo.equipSlot.CheckItemEquip( 2003 ) ) {
                        cacheCount = 1;
                    } else {
                        cacheCount = 0;
                    }
                break;
				case EffectType.TombStoneEffect:
					cacheCount = 6;
				break;
                case EffectType.effect_heal_s:
                case EffectType.DamageEffect:
                    cacheCount = 10;
                break;
			}

			for ( int i = 0; i < cacheCount; ++i ) {
				_CreateEffectObject( effectType );
                ++createCount;

                // Yields one frame after every 20th creation to spread instantiation out. For
                // example, 32 creations yield once after the 20th, and the remaining 12 run in the
                // next frame.
                if ( createCount % 20 == 0 ) {
                    yield return null;
                }
			}
		}
	}

    /// <summary>
    /// Same prewarm as Init, but with fixed counts that ignore equipped items, plus six each of the
    /// three unit icon effects; yields follow the same every-20 rule.
    /// </summary>
    public IEnumerator InitPVPMode() {
        int createCount = 0;

        for ( EffectType effectType = EffectType.AttackAura; effectType < EffectType.Amount; ++effectType ) {
            int cacheCount = 0;
            switch ( effectType ) {
                case EffectType.AttackAura:
                    cacheCount = 6;
                break;
                case EffectType.DefenseAura:
                    cacheCount = 6;
                break;
                case EffectType.ItemAura:
                    cacheCount = 2;
                break;
                case EffectType.WindStorm:
                    cacheCount = 2;
                break;
                case EffectType.TombStoneEffect:
                    cacheCount = 10;
                break;
                case EffectType.effect_heal_s:
                case EffectType.DamageEffect:
                    cacheCount = 10;
                break;
            case EffectType.AppearUnitIconEffect:
            case EffectType.HitUnitIconEffect:
            case EffectType.DieUnitIconEffect:
                        cacheCount = 6;
                break;
            }

            for ( int i = 0; i < cacheCount; ++i ) {
                _CreateEffectObject( effectType );
                ++createCount;

                if ( createCount % 20 == 0 ) {
                    yield return null;
                }
            }
        }
    }

	/// <summary>
	/// Returns null for None. The object from _GetEffectObject is still in the idle list, and a
	/// newly created one is added there too. ActiveObject must therefore remove it before showing,
	/// or the next request would hand out the same object.
	/// </summary>
	public virtual EffectObject ShowObject( EffectType effectType, bool isCreate = true, EffectObject.endEventListner eventTrigger = null ) {
		if ( effectType == EffectType.None ) {
			return null;
		}
		EffectObject effectObject = _GetEffectObject( effectType, isCreate );
		if ( effectObject != null ) {
			EffectObjectPool.Instance.ActiveObject( effectObject );
            effectObject.ShowObject( eventTrigger );
		}
		return effectObject;
	}

	/// <summary>
	/// After showing, the effect is reparented and given a local position, so it follows the
	/// parent's transform.
	/// </summary>
	public virtual EffectObject ShowObject( EffectType effectType, Transform parent, Vector3 localPosition, bool isCreate = true, EffectObject.endEventListner eventTrigger = null ) {
		if ( effectType == EffectType.None ) {
			return null;
		}
		EffectObject effectObject = ShowObject( effectType, isCreate, eventTrigger );
		if ( effectObject != null ) {
			effectObject.transform.parent = parent;
			effectObject.transform.localPosition = localPosition;
		}
		return effectObject;
	}

	/// <summary>
	/// Places an effect in world space relative to an owner. With isFixedPosition set, the given
	/// position is ignored and x mirrors with the owner's facing. For example, an owner at x 50
	/// with fixedPosition.x 10 gives 40 when facing Right and 60 otherwise. y adds fixedPosition.y,
	/// and z is the owner's z minus 100. fixedHeight only replaces y of the given position, so it
	/// has no effect in the fixed-position branch.
	/// </summary>
	public virtual EffectObject ShowObject( EffectType effectType, Vector3 position, TObject owner, bool isCreate = true, EffectObject.endEventListner eventTrigger = null ) {
		if ( effectType == EffectType.None ) {
			return null;
		}
		EffectObject effectObject = ShowObject( effectType, isCreate, eventTrigger );
		if ( effectObject != null ) {
			if ( effectObject.isFixedHeight ) {
				position.y = effectObject.fixedHeight;
			}

			if ( effectObject.isFixedPosition == false ) {
				effectObject.cachedTransform.position = position;
			} else {
				effectObject.cachedTransform.position =
					new Vector3(
						(owner.cachedTransform.position.x + effectObject.fixedPosition.x * ( owner.currentMoveDir == TObject.MoveDir.Right ? -1 : 1 )),
						( owner.cachedTransform.position.y + effectObject.fixedPosition.y ),
						( owner.cachedTransform.position.z + ( -100.0f ) ) );
			}

			// Facing Right negates all three Euler angles of fixedRotate; otherwise they are used
			// as they are.
			if ( effectObject.isFixedRotate ) {
				effectObject.cachedTransform.localRotation = Quaternion.Euler( effectObject.fixedRotate * ( owner.currentMoveDir == TObject.MoveDir.Right ? -1 : 1 ) );
			}
		}
		return effectObject;
	}

	/// <summary>
	/// Hands out the first idle object without removing it; callers remove it through ActiveObject.
	/// With an empty list, isCreate false gives null, and otherwise a new object is made.
	/// </summary>
	private EffectObject _GetEffectObject( EffectType effectType, bool isCreate = true ) {
		if ( m_effectPool.ContainsKey( effectType ) == false ) {
			m_effectPool.Add( effectType, new List<EffectObject>() );
		}

		if ( m_effectPool[ effectType ].Count > 0 ) {
			return m_effectPool[ effectType ][ 0 ];
		} else if ( isCreate ) {
			return _CreateEffectObject( effectType );
		}
		
		return null;
	}

	/// <summary>
	/// The new object joins the idle list immediately; a null from CreateEffectObject is returned
	/// as is and is not pooled.
	/// </summary>
	private EffectObject _CreateEffectObject( EffectType effectType ) {
		EffectObject effectObject = EffectObject.CreateEffectObject( effectType );
		_AddEffectObjectPool( effectObject );
		return effectObject;
	}

	/// <summary>
	/// Removing the object from the idle list is what marks it as in use.
	/// </summary>
	public void ActiveObject( EffectObject effectObject ) {
		if ( m_effectPool[ effectObject.effectType ].Contains( effectObject ) ) {
			m_effectPool[ effectObject.effectType ].Remove( effectObject );
		}
	}

	public void DeactiveUnit( EffectObject effectObject ) {
		_AddEffectObjectPool( effectObject );
	}

	/// <summary>
	/// Parks the object under the container at local y 9999 with unit scale, creating the type's
	/// list on first use. The Contains check keeps a repeated hide from adding the same object
	/// twice.
	/// </summary>
	private void _AddEffectObjectPool( EffectObject effectObject ) {
		if ( effectObject != null ) {
			effectObject.transform.parent = effect;
			effectObject.transform.localScale = Vector3.one;
			effectObject.transform.localPosition = new Vector3( 0.0f, 9999.0f, 0.0f );

			if ( m_effectPool.ContainsKey( effectObject.effectType ) == false ) {
				m_effectPool.Add( effectObject.effectType, new List<EffectObject>() );
			}
			if ( m_effectPool[ effectObject.effectType ].Contains( effectObject ) == false ) {
				m_effectPool[ effectObject.effectType ].Add( effectObject );
			}
		}
	}
}
