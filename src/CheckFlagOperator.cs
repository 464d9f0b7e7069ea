/*
 * Comparison operators, from `Equals` at zero up to `GreaterOrEqual` at five.
 */
using UnityEngine;

public enum CheckFlagOperator
{
    Equals = 0,
    NotEquals = 1,
    Less = 2,
    LessOrEqual = 3,
    Greater = 4,
    GreaterOrEqual = 5
}
