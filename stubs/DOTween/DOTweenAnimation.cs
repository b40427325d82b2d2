// Stand-in for DOTween's DOTweenAnimation component (DG.Tweening): a tween of its GameObject's transform set up by the scene.
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
	public enum DOTweenAnimationType { Move, LocalMove, Scale }
}

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public DOTweenAnimationType animationType;
		public string id;
		public Vector3 endValueV3;
		public float duration = 1;
		public bool autoPlay = true;

		Tweener tween;

		void Start()
		{
			if (autoPlay) Create();
		}

		// The tween is made when it first plays and kept for restarts.
		void Create()
		{
			if (tween != null) return;
			if (animationType == DOTweenAnimationType.Move) tween = transform.DOMove(endValueV3, duration);
			else if (animationType == DOTweenAnimationType.LocalMove) tween = transform.DOLocalMove(endValueV3, duration);
			else tween = transform.DOScale(endValueV3, duration);
			tween.SetAutoKill(false);
		}

		// Restarts the tweens with that id of every DOTweenAnimation on this GameObject.
		public void DORestartById(string id)
		{
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>()) {
				if (a.id != id) continue;
				a.Create();
				a.tween.Restart();
			}
		}

		public void DOPlay()
		{
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>()) if (a.tween != null) a.tween.Play();
		}

		public void DOPause()
		{
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>()) if (a.tween != null) a.tween.Pause();
		}
	}
}
