/*
 * Touch callbacks for a card GameObject: press begins, press ends, and click.
 */
using UnityEngine;

namespace CocUI
{
	public interface ITouchListener
	{
		void OnCardBeginPress(GameObject go);

		void OnCardEndPress(GameObject go);

		void OnCardClick(GameObject go);
	}
}
