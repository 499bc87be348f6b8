using UnityEngine;

/// <summary>
/// インスペクタで読み取り専用にする印
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute {
}
