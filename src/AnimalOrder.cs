/*
 * Stores each animal's chosen configuration index in PlayerPrefs under its GameObject name, and
 * applies the matching animator controller, local position and local rotation from
 * animalConfigList. GetOrder reads the saved value, wraps it by the list length, applies it and
 * raises EventConfigAnimal so attached effects follow. A separate "Last"+name key holds the order
 * picked last; at Start the animal hides itself when its current order equals that value. Start
 * must find the child Animator before GetOrder runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class AnimalConfig
{
    public RuntimeAnimatorController animatorContrl;
    public Vector3 localPosition;
    public Vector3 localEulerAngles;
}

public class AnimalOrder : MonoBehaviour
{
    public int order;

    public List<AnimalConfig> animalConfigList;

    private Animator m_Animator;
    /////////////////////////////events

    public Action<int> EventConfigAnimal;
    public Action<bool> EventSetAnimalActive;

    //////////////////////////////static
    public static void SetAnimalOrder(string name, int order)
    {
        PlayerPrefs.SetInt(name, order);
    }

    public static void SetAnimalLastOrder(string name, int order)
    {
        PlayerPrefs.SetInt(name, order);
    }
    //////////////////////////////public
    public void SwitchOrder()
    {
        // Both calls write the key given by name. Example: order 2 with three configs saves 3,
        // which GetOrder then wraps to 0.
        SetAnimalOrder(name, order + 1);
        SetAnimalLastOrder(name, order + 1);

        GetOrder();
    }
    public int GetOrder()
    {
        order = PlayerPrefs.GetInt(gameObject.name);

        // Wraps stored values past the end: a saved 5 with three configs gives 2. An empty list
        // throws a DivideByZeroException here.
        order %= animalConfigList.Count;

        ConfigAnimal(order);

        return order;
    }
    public void SetOrder()
    {
        PlayerPrefs.SetInt(gameObject.name, order);
    }
    //////////////////////////////private
    private void ConfigAnimal(int order)
    {
        m_Animator.runtimeAnimatorController = animalConfigList[order].animatorContrl;
        transform.localPosition = animalConfigList[order].localPosition;
        transform.localEulerAngles = animalConfigList[order].localEulerAngles;

        if (EventConfigAnimal != null)
        {
            EventConfigAnimal(order);
        }
    }
    //////////////////////////////Monobehaviour
    private void Start()
    {
        m_Animator = GetComponentInChildren<Animator>();
        // On the first run, saves the inspector order so GetOrder has a key to read.
        if (!PlayerPrefs.HasKey(gameObject.name))
        {
            SetOrder();
        }

        GetOrder();

        // -1 stands for no previous pick; it never equals a wrapped order, so the animal stays
        // visible.
        int lastOrder = -1;

        if (!PlayerPrefs.HasKey("Last" + gameObject.name))
        {
            PlayerPrefs.SetInt("Last" + gameObject.name, -1);
        }
        else
        {
            lastOrder = PlayerPrefs.GetInt("Last" + gameObject.name);

            // Wrapped the same way as order so the two values can be compared.
            lastOrder %= animalConfigList.Count;
        }

        // Deactivating here runs OnDisable on attached effects, which unhooks them.
        gameObject.SetActive(!(lastOrder == order));

        if (EventSetAnimalActive != null)
        {
            EventSetAnimalActive(!(lastOrder == order));
        }

    }
}
