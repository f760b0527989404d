/*
 * Overview chart surface driven by the OverViewConfiguration dependency property rather than
 * DataContext. Assigning a configuration connects its entries, gaps and snapshot-link collection
 * and fills the chart while visible. Replacing or unloading it disconnects the configuration and
 * always clears the chart. Each snapshot link is drawn as a SignalSnapLinkAnnotation tagged with
 * its link, and that tag is how a removed link finds its annotation.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using LordeNo.Localization;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;
using SciChart.Core.Framework;
using SciChart.Data.Model;

namespace LordeNo.UI.Common
{
  public class SurfaceOverViewWrapper : SurfaceBaseWithEntriesWrapper
  {
    public static readonly DependencyProperty OverViewConfigurationProperty =
            DependencyProperty.Register("OverViewConfiguration", typeof(DiagramConfigOverViewViewModel), typeof(SurfaceOverViewWrapper), new UIPropertyMetadata((DiagramConfigOverViewViewModel)null, new PropertyChangedCallback(OverViewConfigurationPropertyChanged)));


    private static void OverViewConfigurationPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
    {
      ((SurfaceOverViewWrapper)o).OnOverViewConfigurationPropertyChanged((DiagramConfigOverViewViewModel)(args.OldValue),
                                              (DiagramConfigOverViewViewModel)(args.NewValue));
    }

    public SurfaceOverViewWrapper()
      : base(false)
    {
      
    }

    protected override void UnloadInternal()
    {
      if (OverViewConfiguration == null)
        return;

      DisconnectFromConfigurationViewModel(OverViewConfiguration);
    }

    protected override void FillChart()
    {
      using (SuspendUpdates())
      {
        // After the base fill, one snapshot annotation is added for every link currently in the
        // configuration.
        base.FillChart();

        //Display Snapshot annotatiion for each snapshot link
        foreach (SignalSnapLinkViewModel signalLink in OverViewConfiguration.SignalSnapLinks)
        {
          AddSignalSnapLinkAnnotation(signalLink);
        }
      }
    }

    public DiagramConfigOverViewViewModel OverViewConfiguration
    {
      get { return (DiagramConfigOverViewViewModel)GetValue(OverViewConfigurationProperty); }
      set { SetValue(OverViewConfigurationProperty, value); }
    }

   
    /// <summary>
    /// Disconnecting before connecting keeps handlers from piling up on the old configuration. A
    /// null new value just leaves the chart cleared.
    /// </summary>
    private void OnOverViewConfigurationPropertyChanged(DiagramConfigOverViewViewModel oldValue,
                                  DiagramConfigOverViewViewModel newValue)
    {

      if (oldValue != null)
        DisconnectFromConfigurationViewModel(oldValue);

      if (newValue == null)
        return;

      ConnectToConfigurationViewModel(newValue);
    }

    // Snapshots Handling

    private void SignalSnapLinks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Changes are ignored while hidden, since a later FillChart redraws every link. Only Add and
      // Remove are handled; other actions change no annotations.
      if (!OverViewConfiguration.IsVisible)
        return;

      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:

          foreach (SignalSnapLinkViewModel signalLink in e.NewItems)
          {
           AddSignalSnapLinkAnnotation(signalLink);
          }
          break;

        case NotifyCollectionChangedAction.Remove:
          foreach (SignalSnapLinkViewModel signalLink in e.OldItems)
          {

            // Finds the annotation whose Tag is the removed link, which is the tag
            // AddSignalSnapLinkAnnotation gave it.
            IAnnotation annotationElement = Annotations.FirstOrDefault(oneElem => (SignalSnapLinkViewModel)((FrameworkElement)(BoxAnnotationOverFullYRange)oneElem).Tag ==signalLink);
       
            RemoveAnnotationElementSafe(annotationElement);

          }
          break;
      }
    }

    private void AddSignalSnapLinkAnnotation(SignalSnapLinkViewModel signalLink){

            // Needs at least one Y axis, because the annotation is bound to the first axis's Id.
            if (YAxes.Count == 0)
              return;
          IAxis axisXY = YAxes.First();
          DateTime snapshotTime = signalLink.SignalSnapViewModel.SignalSnapModel.Time;

           // The snapshot time is clamped to the full X range of the active connection's selected
           // range, so a snapshot later than Max is drawn at Max and one earlier than Min is drawn
           // at Min.
           DateRange  devicefullXRange = ViewModelBase.ActiveConnection.DeviceData.SelectedRange.FullXRange;
          if (snapshotTime > devicefullXRange.Max)
            snapshotTime = devicefullXRange.Max;
          if (snapshotTime < devicefullXRange.Min)
              snapshotTime = devicefullXRange.Min;

        SignalSnapLinkAnnotation yellowArea = new SignalSnapLinkAnnotation(){
                                                X1 = snapshotTime,
                                                YAxisId = axisXY.Id,
                                                Tag = signalLink,
                                                DataContext = signalLink,
                                                Y1 =  1d
                                              };

        Annotations.Add(yellowArea);
  }

    #region GENERIC EVENTS HANDLING
    private void XAxis_VisibleRangeChanged(object sender, SciChart.Charting.Visuals.Events.VisibleRangeChangedEventArgs e)
    {
    }

    #endregion //GENERIC EVENTS HANDLING

    #region CONFIGURATION WRAPPED VIEW MODEL CONNECT

    private void DisconnectFromConfigurationViewModel(DiagramConfigOverViewViewModel configVM)
    {
      DisconnectFromConfiguration(configVM, configVM.Entries, configVM.Gaps);

      // The collection handler is removed here so that link changes in a configuration that is no
      // longer shown do not touch this chart.
      configVM.SignalSnapLinks.CollectionChanged -= SignalSnapLinks_CollectionChanged;

      ClearChart();
    }

    private void ConnectToConfigurationViewModel(DiagramConfigOverViewViewModel configVM)
    {
      ConnectToConfiguration(configVM, configVM.Entries, configVM.Gaps);

         // The handler is attached before the visibility check, so later link changes are seen
         // even while hidden.
         configVM.SignalSnapLinks.CollectionChanged += SignalSnapLinks_CollectionChanged;

         //If not visible, keep it away from new data set to speed up programm. The chart will be refilled when visible
         if (!configVM.IsVisible)
           return;
          //Refill/display all
          FillChart();
    }

    #endregion //CONFIGURATION WRAPPED VIEW MODEL CONNECT

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      if (XAxis  != null)
        XAxis.VisibleRangeChanged += XAxis_VisibleRangeChanged;
    }

   }
}
