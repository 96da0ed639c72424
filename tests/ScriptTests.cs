using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameEventListener;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    [Fact]
    public void RaisedEventReachesOnlyEnabledListenersAndSkipsEntriesWithoutEvent()
    {
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        int responses = 0;
        var response = new UnityEvent();
        response.AddListener(() => responses++);
        GameObject holder = null;
        // A scene of its own, so that LoadScene wakes the listener the way a scene load does.
        SceneManager.scenes["Listening"] = () =>
        {
            holder = new GameObject("Listener");
            var listener = holder.AddComponent<GameEventListener.GameEventListener>();
            typeof(GameEventListener.GameEventListener).GetField("listeners", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(listener, new[] { new Listener { Event = gameEvent, Response = response }, new Listener { Response = response } });
        };
        SceneManager.LoadScene("Listening");

        gameEvent.Raise();
        holder.SetActive(false);
        // The holder is now inactive, so this raise reaches no response. The entry that has no
        // event adds nothing either, so the count stays at 1.
        gameEvent.Raise();

        Assert.Equal(1, responses);
    }

    [Fact]
    public void RandomPhraseIsThePlaceholderTheOnlyPhraseOrAnyOfTheItemsOwn()
    {
        Assert.Equal("Nenhuma frase seu animal!!!!!", new Item { phrases = new string[0] }.GetRandomPhrase());
        Assert.Equal("única", new Item { phrases = new[] { "única" } }.GetRandomPhrase());

        var item = new Item { phrases = new[] { "a", "b", "c" } };
        // 300 draws make missing one of the three phrases practically impossible.
        var said = Enumerable.Range(0, 300).Select(i => item.GetRandomPhrase()).ToHashSet();
        Assert.Equal(new HashSet<string> { "a", "b", "c" }, said);
    }
}
