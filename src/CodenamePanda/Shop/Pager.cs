/*
 * Shows one shop page at a time, with left and right arrows. Start hides every page and both
 * arrows, shows the loading circle and starts a coroutine. That coroutine waits until the ShopView
 * on the same object reports it is initialized, then reveals the first page and the right arrow.
 * Left and Right step currentPage within the page range and hide whichever arrow has reached its
 * end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Jalvivio.Security;
using CodenamePanda.Api;
using SmartLocalization;
using UnityEngine.UI;

namespace CodenamePanda.Shop
{
    public class Pager : MonoBehaviour
    {
        public GameObject loadingCircle;

        public GameObject left;
        public GameObject right;

        public GameObject[] pages;
		/// <summary>
		/// Parallel to pages: the entry at a page's index is selected when that page is shown, so
		/// this array needs at least as many entries.
		/// </summary>
		public GameObject[] toSelects;

        private int currentPage = 0;

        public GameObject closeButton;

        private ShopView shop;

        void Awake()
        {
            // Cached in Awake so it exists before Start launches the coroutine that polls it.
            shop = GetComponent<ShopView>();
        }

        IEnumerator ShopLoading()
        {
            yield return new WaitUntil(() => shop.IsInitialized());

            pages[0].SetActive(true);
			EventSystem.current.SetSelectedGameObject(toSelects[0]);

            for (int i = 1; i < pages.Length; i++)
            {
                pages[i].SetActive(false);
            }

            left.SetActive(false);
            right.SetActive(true);

            loadingCircle.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].SetActive(false);
            }

            left.SetActive(false);
            right.SetActive(false);

            loadingCircle.SetActive(true);
            // Focus goes to the close button while the pages are still hidden.
            Singleton<EventSystemSelectedSwitch>.Instance.SwitchTo(closeButton);
            StartCoroutine(ShopLoading());
        }

        /// <summary>
        /// Previous page.
        /// </summary>
        public void Left()
        {
            if (currentPage > 0)
            {
                pages[currentPage].SetActive(false);
                currentPage = currentPage - 1;
                pages[currentPage].SetActive(true);
				EventSystem.current.SetSelectedGameObject (toSelects[currentPage]);

                // Hides the left arrow on the first page. The right arrow is shown again because a
                // later page now exists.
                if (currentPage == 0)
                {
                    left.SetActive(false);
                }
                right.SetActive(true);
            }
        }

        /// <summary>
        /// Next page.
        /// </summary>
        public void Right()
        {
            if (currentPage < pages.Length - 1)
            {
                pages[currentPage].SetActive(false);
                currentPage = currentPage + 1;
                pages[currentPage].SetActive(true);
				EventSystem.current.SetSelectedGameObject (toSelects[currentPage]);
                if (currentPage == pages.Length - 1)
                {
                    right.SetActive(false);
                }
                left.SetActive(true);
            }
        }
    }
}
