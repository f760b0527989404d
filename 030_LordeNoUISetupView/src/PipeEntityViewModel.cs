/*
 * Shows the pipe as a diagram entity. The name is the pipe wall material, or generic channel-pipe
 * text when the wall is disabled. The lower text is the outer diameter, formatted by the value
 * provider. Three subscriptions keep both texts current, and Unsubscribe removes them after the
 * base cleanup. The relevant transmitters are three fixed pipe values plus two per coat.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.UI.Common;

// ReSharper disable ConvertToLambdaExpression
namespace LordeNo.UI.SetupView
{
    public class PipeEntityViewModel : EntityDiagramViewModel
    {
        readonly ILogicPipe m_Pipe;
        readonly IEditStateValueProvider m_ValueProvider;

        [Obsolete("For WPF Designer Use only")]
        public PipeEntityViewModel()
        {}

        public PipeEntityViewModel(ILogicPipe pipe, IEditStateValueProvider valueProvider)
            : base(string.Empty, null, valueProvider)
        {
            m_Pipe = pipe;
            // Stored separately because LowerTextImp needs it to format the outer diameter.
            m_ValueProvider = valueProvider;
            // Material changes and switching PipeWall.IsEnabled both refresh the name.
            m_Pipe.PipeWall.Material.SelectedMaterialChanged += FireNameChanged;
            m_Pipe.PipeWall.IsEnabled.ValueChanged += FireNameChanged;
            // Only outer diameter changes refresh the lower text, matching its single source.
            m_Pipe.OuterDiameter.ValueChanged += FireLowerTextChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            m_Pipe.PipeWall.Material.SelectedMaterialChanged -= FireNameChanged;
            m_Pipe.PipeWall.IsEnabled.ValueChanged -= FireNameChanged;
            m_Pipe.OuterDiameter.ValueChanged -= FireLowerTextChanged;
        }

        public override bool IsActive
        {
            get { return true; }
        }

        protected override string NameImp
        {
            get
            {
                // If IsEnabled is false, Setup.ChannelPipe is shown whatever the material. If it
                // is true, the selected material's name is shown.
                return m_Pipe.PipeWall.IsEnabled.Value ? 
                    m_Pipe.PipeWall.GetMaterialName(m_Pipe.PipeWall.Material.SelectedMaterial) :
                    Setup.ChannelPipe;
            }
        }

        protected override string LowerTextImp
        {
            get
            {
                return m_ValueProvider.GetValueText(m_Pipe.OuterDiameter);
            }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            yield return new RelevantTransmitter(m_Pipe.OuterDiameter);
            yield return new RelevantTransmitter(m_Pipe.UseTypicalRoughness);
            yield return new RelevantTransmitter(m_Pipe.Roughness);
            // The coats are read when the sequence is enumerated, giving two entries each. For
            // example, three coats give 3 + 6 = 9 entries.
            foreach (var coat in m_Pipe.Coats)
            {
                // Each lambda captures its own iteration's coat, so every label shows that coat's
                // localized type.
                yield return new RelevantTransmitter(coat.Thickness, () => Localizator.GetEnumText(coat.Type));
                yield return new RelevantTransmitter(coat.Material.SelectedMaterialName, () => Localizator.GetEnumText(coat.Type));
            }
        }
    }
}
