/*
 * Empty subclass, so all behaviour comes from ZallalinComponent.
 */
using UnityEngine;
using DG.Tweening;

public class BuyItNow : ZallalinComponent
{
}
