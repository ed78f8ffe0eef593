using UnityEngine;

/// <summary>
/// Base of every tappable stage object. The sprite renderer shows the open or solved state and
/// starts disabled in the scene.
/// </summary>
public abstract class Obj : MonoBehaviour
{
    [SerializeField]
    protected Obj[] affectedObjs;

    // Story item added to the inventory once, e.g. when a popup is closed.
    [SerializeField]
    private string storyItem_name;
    private bool b_generatedStory = false;

    protected SpriteRenderer m_spriteRenderer;
    protected Collider2D m_collider2D;

    // No subclass defines Awake, so this one always runs.
    protected void Awake()
    {
        m_spriteRenderer = GetComponent<SpriteRenderer>();
        m_collider2D = GetComponent<Collider2D>();
    }

    protected abstract bool IsCanFind();
    protected abstract void Find();

    private void OnMouseUpAsButton()
    {
        if (GameController.instance.IsGameState(GameState.Play))
        {
            Find();
        }
    }

    public bool IsExist()
    {
        return gameObject.activeInHierarchy;
    }

    public bool IsCanEnableSprite()
    {
        return m_spriteRenderer != null;
    }

    public void EnableSprite(bool b_enable)
    {
        m_spriteRenderer.enabled = b_enable;
    }

    public void EnableCollider(bool b_enable)
    {
        m_collider2D.enabled = b_enable;
    }

    public bool IsExistGenerateStory()
    {
        return !string.IsNullOrEmpty(storyItem_name) && !b_generatedStory;
    }

    public void GenerateStory()
    {
        b_generatedStory = true;
        Inventory.instance.AddItem(storyItem_name, true, true);
    }
}
