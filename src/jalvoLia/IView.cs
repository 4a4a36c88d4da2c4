/*
 * Lifecycle contract for a view: init, load, show and hide with completion callbacks, destroy,
 * register and remove.
 */
using UnityEngine;

namespace jalvoLia
{
    public interface IView
    {
        void OnInit();

        void OnLoad();

        void OnShow(System.Action callback);

        void OnHide(System.Action callback);

        void OnDestory();

        void OnRegister();

        void OnRemove();
    }
}
