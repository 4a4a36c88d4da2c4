/*
 * Dropped coin driven by physics. After SetInit and AddForce it falls, and once it rests on the
 * bottom wall it spins, shows its shadow and starts to fade. If the player touches it while its
 * body is still non-kinematic, it is collected: physics stops, a sequence flies it away, and its
 * value is bubbled and credited. The fade end, the fly-away end or Clean then marks it reusable.
 */
using UnityEngine;
using DG.Tweening;

namespace jalvoLia
{
  public class Coin : GameItem
  {  
    public Sprite[] sprCoins;
    
    private int _index;
    private bool _isTouchButtom;  
    private GameObject _shadow;
    private BubbleManager _bubbleMgr;    
    private Sequence _sequence;
    private CoinVO _coinVO;

    public Coin() { }

    private void Awake()
    {
      base.Awake();
      _tran = transform;
      // -1 matches no sprite index, so the first SetInit always assigns a sprite.
      _index = -1;
      _shadow = _renderers[1].gameObject;
      _bubbleMgr = BubbleManager.Instance;
    }

    private void Start()
    {
    }

    public void SetInit(CoinVO vo, Vector2 pos, int spriteIndex)
    {
      _coinVO = vo;
      SetInit(pos, spriteIndex);
    }

    public void SetInit(Vector2 pos, int spriteIndex)
    {
      _rig2D.isKinematic = false;
      _isDirty = false;
      _isTouchButtom = false;
      SetShadow(false);
      _tran.localPosition = pos;      
      // The sprite is swapped only when the index changes, for example when a reused coin comes
      // from a different CoinVO slot.
      if (_index != spriteIndex)
      {
        _renderers[0].sprite = sprCoins[spriteIndex];
        _index = spriteIndex;
      }
      _tran.localScale = Vector3.one;
      _renderers[0].color = Color.white;
    }

    public void AddForce()
    {
      int x = Random.Range(100, 200);
      int y = Random.Range(250, 300);
      // Integer Random.Range excludes the upper bound, so index is 1 or 2 and the coin goes left
      // or right with even odds; x falls in 100–199 and y in 250–299.
      int index = Random.Range(1, 3);
      int dir = 1;
      if(index == 1)
      {
        dir = -1;
      }
      _rig2D.AddForce(new Vector2(x * dir, y));
    }

    public override void Clean()
    {     
      SequenceFinish();
      if (_sequence != null)
      {
        _sequence.Kill();
        _sequence = null;
      }      
    }

    private void SequenceFinish()
    {
      StopDoTween();
      InActive();      
      base.Clean();
    }    

    void OnCollisionStay2D(Collision2D collision)
    {      
      if(_isTouchButtom == false)
      {
        if(collision.gameObject.tag == "WallButtom")
        {       
          // Only an exactly zero vertical speed counts as resting, and _isTouchButtom stops this
          // from firing again for the same drop.
          if(_rig2D.velocity.y == 0.0f)
          {
            _isTouchButtom = true;
            SetRotate();
            SetDisappear();
            SetShadow(true);
          }          
        }
      }
    }    

    void OnTriggerEnter2D(Collider2D col)
    {
      // InActive makes the body kinematic, so this check blocks a second collection while the coin
      // flies away.
      if (col.gameObject.tag == "Player" && _rig2D.isKinematic == false)
      {
        StopDoTween();
        InActive();
        Recovery();
        _bubbleMgr.Bubbling(BubbleManager.Type.CoinText, _coinVO.Cost.ToString(), _tran.localPosition);
        GameGlobalData.SetTempCoin(_coinVO.Cost);
        if(GameGlobalData.GameState == GameState.Pass)
        {
          GameGlobalData.AddCurCoin(_coinVO.Cost);
        }
        GameGlobalData.CurGetCoin += _coinVO.Cost;

        AudioManager.Instance.PlaySound(ResPath.SOUND_COIN, true);
      }
    }

    private void InActive()
    {
      _rig2D.isKinematic = true;
      _rig2D.velocity = Vector3.zero;
      _tran.localScale = Vector3.one;
      SetShadow(false);      
    }    

    private void StopDoTween()
    {
      _tran.DOKill();
      _renderers[0].DOKill();
    }

    private void SetRotate()
    {
      _tran.DOScaleX(-1.0f, 0.7f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }

    private void SetShadow(bool isActive)
    {
      if(_shadow.activeSelf != isActive)
      {
        _shadow.SetActive(isActive);
      }
    }

    public void Recovery()
    {
      _sequence = DOTween.Sequence();
      // DOMoveX and DOMoveY work in world space, so the coin heads to (5, 9) while shrinking to
      // 0.2 over one second.
      _sequence.Insert(0.0f, _tran.DOMoveX(5.0f, 1.0f));
      _sequence.Insert(0.0f, _tran.DOMoveY(9.0f, 1.0f));      
      _sequence.Insert(0.0f, _tran.DOScale(0.2f, 1.0f));
      _sequence.OnComplete(() => {
        // The recyclable sequence goes back to DOTween's pool, so it is not kept here.
        _sequence = null;
        SequenceFinish();
      });
      _sequence.SetAutoKill(true);
      _sequence.SetRecyclable(true);
      _sequence.Play();
    }

    public void SetDisappear()
    {
      // After a 3-second delay the coin fades to 0.1 alpha nine times, 0.5 seconds each, and is
      // then frozen, parked and marked reusable.
      _renderers[0].DOFade(0.1f, 0.5f).SetDelay(3.0f).SetEase(Ease.Linear).SetLoops(9, LoopType.Restart).OnComplete(()=>{        
          StopDoTween();
          InActive();
          hide();
          _isDirty = true;
      });
    }

    public void hide()
    {
      _tran.localPosition = new Vector2(2000f, 2000f);
    }
  }
}
