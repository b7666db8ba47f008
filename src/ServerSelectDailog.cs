/*
 * Static Instantiate creates this dialog by prefab name, passes the server map and selection
 * callback to its controller, and shows it. Start anchors the layout to the dialog camera and
 * makes the back button call Hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerSelectDailog : DialogBasic
{
    public tk2dCameraAnchor anchor;

    public tk2dUIItem backButton;

    [SerializeField]
    private ServerSelectController controller;

    public static DialogBasic Instantiate(Dictionary<int, ServerConnectionData> servers, Action<ServerConnectionData> OnSelect)
    {
        var message = DialogCamera.Instance.CreateDailog<ServerSelectDailog>("ServerSelectDialog");
        message.controller.servers = servers;
        // Each call creates a fresh dialog, so the callback is added once per instance.
        message.controller.OnSelect += OnSelect;
        message.Show();
        return message;
    }

    public override void Start()
    {
        base.Start();
        anchor.AnchorCamera = dialogCamera.GetComponent<Camera>();
        backButton.OnClick += this.Hide;
    }
}
