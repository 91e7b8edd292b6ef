/*
 * Declares the bullet manager as a ResourceManager specialized on its own type, with no members.
 */
using System;
using UnityEngine;
using ejoy2dgame;
using Random = UnityEngine.Random;

public class BulletMgr : ResourceManager <BulletMgr> {}
