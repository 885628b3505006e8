using UnityEngine;

/// <summary>
/// Declares no members of its own; all behavior comes from SA_Singleton.
/// </summary>
public class ActiveObjectManager : SA_Singleton<ActiveObjectManager>
{
    // 일단 만들어는 놨는데... 딱히 용도가 없네요.
    // 배속사용시에 재생중일땐 active false 처리했는데, 이런경우가 여러곳 생기면 여기서 처리하려했지요.
  
}
