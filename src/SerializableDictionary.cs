/*
 * Subclasses the generic Dictionary and forwards each constructor to it, adding no behavior of its
 * own.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Serializable version of the dictionary class.
/// The implementation allows serialization without repetitive boilerplate code.
/// </summary>
public class SerializableDictionary<TKey, TValue> :
 Dictionary<TKey, TValue>
{

  public SerializableDictionary() : base() {

  }

  public SerializableDictionary(IDictionary<TKey, TValue> dictionary)
   : base(dictionary) {

  }

  public SerializableDictionary(IEqualityComparer<TKey> comparer)
   : base(comparer) {

  }

  public SerializableDictionary(int capacity)
   : base(capacity) {

  }

  public SerializableDictionary(int capacity, IEqualityComparer<TKey> comparer)
   : base(capacity, comparer) {

  }

  /// <summary>
  /// Deserialization constructor that runtime serialization calls to rebuild the dictionary from
  /// SerializationInfo; a derived type must supply its own for that path to work.
  /// </summary>
  protected SerializableDictionary(
   SerializationInfo info, StreamingContext context) :

   base(info, context) {

  }
}
