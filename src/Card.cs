/*
 * Card component holding an id, bowl index and tooltip, ordered by id when sorted.
 */
using UnityEngine;
using System;

public class Card : MonoBehaviour, IComparable{

	[HideInInspector]
	public int id;
	public int myBowlIndex;

	public string tooltipMessage = "this is a tooltip message";


     int IComparable.CompareTo(object obj)
     {
         Card c2 = obj as Card;
         // Anything that is not a Card compares as equal.
         if (c2 != null)
             return this.id.CompareTo(c2.id);
         else  
             return 0;
     }
}
