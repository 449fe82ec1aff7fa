/*
 * Wraps an int: building an Id from an int needs an explicit cast, while reading it back as an int
 * is implicit, so no number becomes an Id by accident.
 */
using System;
using UnityEngine;

namespace Framework.Utility
{
    [System.Obsolete("Not currently needed because Stats implements it's Id as an inner class, which is probably preferable")]
	public struct Id
	{
		private int value;
		
		private Id(int value) { this.value = value; }
		
		public static explicit operator Id(int value) { return new Id(value); }
		public static implicit operator int(Id me) { return me.value; }
	}
}
