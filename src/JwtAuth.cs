/*
 * JsonUtility target for the auth reply; only the jwt field is read.
 */
using UnityEngine;

public class JwtAuth
{
	public string jwt;
}
