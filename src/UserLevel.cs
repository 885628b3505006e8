/*
 * Entity whose Init and Update both ignore the JSON data.
 */
using UnityEngine;
using SimpleJSON;

public class UserLevel : Entity {
    public UserLevel() : base(null) { }

    public override void Init(JSONObject data) {

    }

    public override void Update(JSONObject data) {

    }
}
