/*
 * Declares the lucky-hero window as a WindowBase with no members of its own.
 */
using UnityEngine;

public class LuckyHeroPanel : WindowBase
{
}
