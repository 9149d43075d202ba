/*
 * Closes SerializableDictionary over Item keys and int values as a non-generic serializable class.
 */
using System;
using UnityEngine;
using Core;

[System.Serializable]
public class DictionaryOfItemAndInt : SerializableDictionary<Item, int>
{
}
