using DG.Tweening;
using UnityEngine;

namespace DigThroughHistory.Prefab
{
    // A pre-cut obstacle: its own object stays active while its pieces fly off.
    public class Slice : MonoBehaviour
    {
        [SerializeField] private Transform[] _pieces;

        public void Explode()
        {
            foreach (Transform piece in _pieces)
            {
                // Each piece ends twice as far from the centre as it started.
                piece.DOMove(piece.position + (piece.position - transform.position), 1f)
                    .OnComplete(() => piece.gameObject.SetActive(false));
            }
        }
    }
}
