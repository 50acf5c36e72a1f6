using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Inventory or equipment cell that holds a stack of items. canContain limits which item type may
/// be dropped here, and GENERIC accepts any type.
/// </summary>
public class Slot : MonoBehaviour
{

    public ItemType canContain;
    // 슬롯이 갖고 있어야 하는 것은 무엇인가?

    // 1. 아이템 인벤 넣고 뺄 수 있는 스택

    // Item 타입의 스택
    private Stack<Item> items;

    // 슬롯의 아이템 개수 표시 텍스트 UI
    public Text stackText;

    // 슬롯의 기본 아이콘 스프라이트
    public Sprite slotEmpty;

    // 슬롯의 하이라이트 아이콘 스프라이트
    public Sprite slotHighlight;

    // 현재 슬롯의 아이템 목록을 참조해 갖고 있는 스택을 반환하게 하고
    // 다른 슬롯에서 이 슬롯의 아이템 목록으로 설정하기 위한 setter 제공
    public Stack<Item> Items
    {
        get
        {
            return items;
        }

        set
        {
            items = value;
        }
    }

    // 슬롯이 비어있는지
    public bool IsEmpty
    {
        get
        {
            return items.Count == 0;
        }
    }

    // 슬롯에 하나 더 넣을 수 있는지
    public bool IsAvailable
    {
        get
        {
            // This reads CurrentItem, so it throws on an empty slot. Check IsEmpty first. The
            // stack limit comes from the top item's maxSize.
            return CurrentItem.maxSize > items.Count;
        }
    }

    // 현재 슬롯에 담겨있는 아이템 하나 (그냥 Stack.Peek(), 아이템 목록의 맨 위) 반환
    public Item CurrentItem
    {
        get
        {
            // Stack.Peek throws InvalidOperationException when the stack is empty. Callers must
            // make sure the slot holds an item first.
            return items.Peek();
        }
    }


    // Use this for initialization
    void Awake()
    {
        // The stack is created in Awake so that AddItem can run before Start, for example when
        // items are placed as the inventory is built.
        items = new Stack<Item>();
    }

    void Start()
    {
        RectTransform rtParent = GetComponent<RectTransform>();
        RectTransform rtChild = stackText.GetComponent<RectTransform>();
        // The count text is sized to 60 percent of the slot width. For a 100 wide slot the font is
        // fixed at 60, because min and max are the same.
        int textSize = (int)(rtParent.sizeDelta.x * .6f);

        stackText.resizeTextMaxSize = textSize;
        stackText.resizeTextMinSize = textSize;

        // The text rect is stretched to the full slot size so the count covers the whole icon
        // area.
        rtChild.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rtParent.sizeDelta.x);
        rtChild.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rtParent.sizeDelta.y);
    }

    void Update()
    {

    }

    // 현재 슬롯 스택에 아이템 아이콘들 추가하는 메서드
    public void AddItem(Item item)
    {
        // 스택에 아이템 갖다주기
        items.Push(item);

        // 슬롯에 현재 들어있는 아이템 개수를 표시할 텍스트 UI에
        // 슬롯에 두 개 이상 아이템이 중첩되었다면 그걸 표시하도록 텍스트 변경
        if (items.Count > 1)
        {
            // 아이템 하나뿐이면 이거는 안 쓰지만
            // 현재 내가 먹은 아이템이 이미 갖고 있는 아이템의 2번째 개수라면
            // 갯수를 표시해주어야 한다
            stackText.text = items.Count.ToString();
        }

        // 슬롯의 비쥬얼 자체를 변경
        ChangeSprite(item.spriteNeutral, item.spriteHighlighted);
    }

    // 이 함수는 다른 슬롯이 갖고 있는 슬롯 목록을 현재 슬롯이 가져올 때 사용된다
    // SwapItems 메서드에서 사용됨
    // 원래 현재 슬롯에 아이템이 아무것도 없는 상태라도
    // 다른 슬롯의 아이템 전체를 현재 슬롯에 넣어주므로
    // 모두 상속받아야 한다
    public void AddItems(Stack<Item> items)
    {
        // The incoming stack is copied, so this slot does not share one Stack instance with the
        // source. Note that the Stack(IEnumerable) constructor pushes items in enumeration order,
        // which reverses the stack. The top item after the copy is the bottom one of the source.
        this.items = new Stack<Item>(items);

        // This reads the parameter, not the field. Both have the same count, so the label is
        // unaffected. A single item shows no number.
        stackText.text = items.Count > 1 ? items.Count.ToString() : string.Empty;

        // The parameter must not be empty, because CurrentItem would throw here.
        ChangeSprite(CurrentItem.spriteNeutral, CurrentItem.spriteHighlighted);
    }

    // 슬롯의 비쥬얼을 바꾸는 메서드
    private void ChangeSprite(Sprite neutral, Sprite highlight)
    {
        GetComponent<Image>().sprite = neutral;

        SpriteState st = new SpriteState();
        st.highlightedSprite = highlight;
        // The pressed look reuses the neutral sprite, so only hover changes the icon.
        st.pressedSprite = neutral;

        GetComponent<Button>().spriteState = st;
    }

    private void UseItem()
    {
        if (!IsEmpty)
        {
            // Item.Use receives this slot and is expected to pop itself, so the count and empty
            // checks below run after it.
            items.Peek().Use(this);

            stackText.text = items.Count > 1 ? items.Count.ToString() : string.Empty;

            if (IsEmpty)
            {
                ChangeSprite(slotEmpty, slotHighlight);
            }
        }
    }

    // 이 슬롯 비우기
    public void ClearSlot()
    {
        items.Clear();
        ChangeSprite(slotEmpty, slotHighlight);
        stackText.text = string.Empty;
    }

    // 두 아이템 슬롯을 서로 바꾸는 메서드
    // from : 아이템 시작 지점(드래그가 시작된 지점의 슬롯)
    // to : 아이템 도착 지점(드래그가 끝난 지점의 슬롯)
    // 서로 아이템 목록이 다를 때
    // 위치가 바뀌면 슬롯이 갖고 있어야 할 게 바뀌므로 전부 바꿔준다
    public static void SwapItems(Slot from, Slot to)
    {
        // The type is read before the stacks move. The call throws if from is empty.
        ItemType fromType = from.CurrentItem.type;

        // 내가 드래운드랍하는 화면에서 장착창의 장비를 드래그나 드랍하지 않는이상
        // 능력치가 바뀌지 않게끔 스탯창 리로드를 막아두었다.

        bool isEquipped = GameObject.Find("EquipmentBase").transform == from.transform.parent || to.transform.parent == GameObject.Find("EquipmentBase").transform;
          
        // Axes and maces are matched as SWORD, so they fit weapon slots whose canContain is SWORD.
        // The item's real type is unchanged.
        if (fromType == ItemType.AXE || fromType == ItemType.MACE)
            fromType = ItemType.SWORD;
        // An item above the player's level cannot be dropped into GENERIC, SWORD, CANNON, ENGINE,
        // GEAR or SYLINDER slots.
        if (PlayerData.Instance.playerLevel < from.CurrentItem.limitLevel)
            if (to.canContain == ItemType.GENERIC)
                return;
        if (PlayerData.Instance.playerLevel < from.CurrentItem.limitLevel)
            if (to.canContain == ItemType.SWORD)
                return;
        if (PlayerData.Instance.playerLevel < from.CurrentItem.limitLevel)
            if (to.canContain == ItemType.CANNON)
                return;
        if (PlayerData.Instance.playerLevel < from.CurrentItem.limitLevel)
            if (to.canContain == ItemType.ENGINE)
                return;
        if (PlayerData.Instance.playerLevel < from.CurrentItem.limitLevel)
            if (to.canContain == ItemType.GEAR)
                return;
        if (PlayerData.Instance.playerLevel < from.CurrentItem.limitLevel)
            if (to.canContain == ItemType.SYLINDER)
                return;


        // Anything goes into a GENERIC slot. Otherwise the possibly remapped type must match the
        // target's canContain. When neither holds, nothing moves, but the stat refresh below still
        // runs.
        if (to.canContain == ItemType.GENERIC || fromType == to.canContain)
        {
            // 복사를 하여 슬롯의 아이템이 바뀐다 하더라도
            // 이 코드가 실행되는 시점에서 스택을 받아올 수 있도록
            Stack<Item> tempTo = new Stack<Item>(to.Items);

            // 예외 1) 슬롯 A 아이템을 B에 놓는데 B는 비어있지 않고 A도 비어있지 않다
            // 'B'의 타입이 아니라고 판단해 돌려보낸다
            if (from.canContain == ItemType.GENERIC && !to.IsEmpty && !from.IsEmpty)
            {
                // When both slots hold items, the swap is refused unless the two top items share
                // both type and limitLevel.
                if (to.CurrentItem.type != from.CurrentItem.type)
                {
                    return;
                }
                if (to.CurrentItem.limitLevel != from.CurrentItem.limitLevel)
                {
                    return;
                }
            }
            // 예외 1) 슬롯 A 아이템을 B에 놓는데 B는 비어있지 않고 A도 비어있지 않다
            // 'B'의 타입이 아니라고 판단해 돌려보낸다
            if ((from.canContain == ItemType.SWORD || from.canContain == ItemType.CANNON) && !to.IsEmpty && !from.IsEmpty)
            {
                if (to.CurrentItem.type != from.CurrentItem.type)
                {
                    return;
                }
                if (to.CurrentItem.limitLevel != from.CurrentItem.limitLevel)
                {
                    return;
                }
            }

            // 예외 1) 슬롯 A 아이템을 B에 놓는데 B는 비어있지 않고 A도 비어있지 않다
            // 'B'의 타입이 아니라고 판단해 돌려보낸다
            if (from.canContain == ItemType.ENGINE && !to.IsEmpty && !from.IsEmpty)
            {
                if (to.CurrentItem.type != from.CurrentItem.type)
                {
                    return;
                }
                if (to.CurrentItem.limitLevel != from.CurrentItem.limitLevel)
                {
                    return;
                }
            }

            // 예외 1) 슬롯 A 아이템을 B에 놓는데 B는 비어있지 않고 A도 비어있지 않다
            // 'B'의 타입이 아니라고 판단해 돌려보낸다
            if (from.canContain == ItemType.GEAR && !to.IsEmpty && !from.IsEmpty)
            {
                if (to.CurrentItem.type != from.CurrentItem.type)
                {
                    return;
                }
                if (to.CurrentItem.limitLevel != from.CurrentItem.limitLevel)
                {
                    return;
                }
            }

            // 예외 1) 슬롯 A 아이템을 B에 놓는데 B는 비어있지 않고 A도 비어있지 않다
            // 'B'의 타입이 아니라고 판단해 돌려보낸다
            if (from.canContain == ItemType.SYLINDER && !to.IsEmpty && !from.IsEmpty)
            {
                if (to.CurrentItem.type != from.CurrentItem.type)
                {
                    return;
                }
                if (to.CurrentItem.limitLevel != from.CurrentItem.limitLevel)
                {
                    return;
                }
            }


            // The source's whole stack moves onto the target and replaces what was there.
            to.AddItems(from.Items);

            // If the target was empty this is a move, not a swap, and the source becomes empty.
            if (tempTo.Count == 0)
            {
                // The EmptySlots counter changes only in the cases listed here. A matching type
                // gives +1 and a mismatched move out of these source kinds gives -1. Other
                // combinations leave the count unchanged.
                if (fromType == to.canContain)
                    Inventory.Instance.EmptySlots++;

                if (fromType != to.canContain && from.canContain == ItemType.SWORD)
                    Inventory.Instance.EmptySlots--;

                if (fromType != to.canContain && from.canContain == ItemType.AXE)
                    Inventory.Instance.EmptySlots--;

                if (fromType != to.canContain && from.canContain == ItemType.MACE)
                    Inventory.Instance.EmptySlots--;

                if (fromType != to.canContain && from.canContain == ItemType.CANNON)
                    Inventory.Instance.EmptySlots--;

                if (fromType != to.canContain && from.canContain == ItemType.ENGINE)
                    Inventory.Instance.EmptySlots--;

                if (fromType != to.canContain && from.canContain == ItemType.GEAR)
                    Inventory.Instance.EmptySlots--;

                if (fromType != to.canContain && from.canContain == ItemType.SYLINDER)
                    Inventory.Instance.EmptySlots--;

                from.ClearSlot();
            }
            else
            {
                // If the target was not empty, its old contents go back to the source, which
                // completes the exchange.
                from.AddItems(tempTo);
            }
        }

        if(isEquipped)
            CharacterPanel.Instance.CalcState();

    }

}
