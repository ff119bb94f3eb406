/*
 * Modal window that takes a typed code and, on confirm, passes it to HeroManager.share.验证礼包码; the
 * close button hides it.
 */
using FairyGUI;

public class GiftWindow : Window {
    protected override void OnInit() {
        contentPane = UIPackage.CreateObject("Main", "GiftWindow").asCom;
        modal = true;
        contentPane.GetChild("close").asButton.onClick.Add(() => { Hide(); });

        GTextInput input = contentPane.GetChild("input_text").asTextInput;
        contentPane.GetChild("confirm").asButton.GetChild("text").asTextField.text = "确定";

        contentPane.GetChild("confirm").asButton.onClick.Add(() => {
            // Empty input is ignored without sending anything.
            if (input.text == "") {
                return;
            }

            HeroManager.share.验证礼包码(input.text);
        });
    }
}
