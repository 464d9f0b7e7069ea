/*
 * Base type for the scene's walk nodes; it adds nothing to CzajnikBasicNode.
 */
using UnityEngine;

public class CzajnikWalkNode : CzajnikBasicNode
{

}
