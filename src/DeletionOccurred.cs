/*
 * Declares a callback signature that takes one Mesh and returns nothing.
 */
using UnityEngine;

public delegate void DeletionOccurred(Mesh m);
