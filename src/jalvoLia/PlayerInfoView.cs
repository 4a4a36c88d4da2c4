/*
 * MonoBehaviour whose constructor, Start and Update are empty; it keeps no state.
 */
using UnityEngine;


namespace jalvoLia
{
    public class PlayerInfoView : MonoBehaviour
    {
        public PlayerInfoView()
        {
        }
        private void Start()
        {
        }
        private void Update()
        {
        }
    }
}
