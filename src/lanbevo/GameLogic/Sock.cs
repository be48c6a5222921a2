/*
 * Scores falling toys against this sock: Setup picks the sprite from the sock type, and each
 * trigger hit by a FallObject-tagged collider squeezes the sock, then adds or removes one point
 * with a sound.
 */
using DG.Tweening;
using UnityEngine;


namespace lanbevo.GameLogic
{
   public class Sock : MonoBehaviour
   {
      [SerializeField] private SpriteRenderer _spriteRenderer;

      [SerializeField] private Sprite[] _sprites;

      private int _type;

      public SockData sock;

      private Animator _animator;

      [SerializeField] private AudioClip goodNosok;
      [SerializeField] private AudioClip badNosok;

      private void Awake()
      {
         _animator = GetComponent<Animator>();
      }

      private void Update()
      {
         // Rotation is reset each frame only while a Normal-mode game is running, which keeps the
         // sock upright.
         if (GameController.instance.isGameStarted && GameController.instance.gameMode == GameMode.Normal)
         {
            transform.rotation = Quaternion.identity;
         }
      }

      public void Setup(SockData sockData)
      {
         sock = sockData;
         // The sock type's integer value indexes _sprites, so the array must be ordered by type
         // and cover every value.
         _spriteRenderer.sprite = _sprites[(int) sock.sockType];
      }

      private void OnTriggerEnter2D(Collider2D col)
      {
         if (col.CompareTag("FallObject"))
         {
            var fallObject = col.GetComponent<FallObject>();
            _animator.SetTrigger("squeze");
            // Setup must have run first, since sock is read here; a matching toy is pushed away,
            // while a mismatch plays its flush animation.
            if (sock.IsCorrectToy(fallObject.toyData))
            {
               GameController.instance.AddPoint(1);
               AudioSystem.instance.PlaySound(goodNosok, 1);
               Debug.Log("+1");
               fallObject.OnPush();
            }
            else
            {
               GameController.instance.AddPoint(-1);
               AudioSystem.instance.PlaySound(badNosok, 1);
               Debug.Log("-1");
               fallObject.FlushAnimation();
            }
            
         }
      }
   }
}
