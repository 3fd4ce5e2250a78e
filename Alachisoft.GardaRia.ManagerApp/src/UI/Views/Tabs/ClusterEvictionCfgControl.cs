/*
 * Adapts the inherited eviction settings panel for clustered caches. The designer routine
 * repositions and retunes the inherited controls, and the full constructor registers the
 * eviction-off checkbox and the policy combo as settings that cannot be changed while the cache
 * runs. On each cache status change, the registered controls are enabled only while the cache is
 * stopped. Numeric fields clamp out-of-range values during validation.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
  using Alachisoft.GardaRia.Common;
  using Alachisoft.GardaRia.Config.Dom;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Alachisoft.GardaRia.ManagerApp.UI.Model;
  using System.Collections;

  internal class ClusterEvictionCfgControl : EvictionCfgControl
  {
    private CacheServerConfig _clientLocalCache;
    private IContainer components = null;
    
    /// <summary>
    /// Use this constructor only for design purposes
    /// </summary>
    public ClusterEvictionCfgControl() : base(null, null)
    {
      InitializeComponent();
    }

    public ClusterEvictionCfgControl(CacheServerConfig cacheSettings, IView parent): base(cacheSettings, parent)
    {
      InitializeComponent();
      SetNotHotAppliableCtrls();
    }

        private void SetNotHotAppliableCtrls()
        {
            // Only the keys are read when toggling, so the stored values are irrelevant.
            notHotAppliableCtrls[_chkEvictionDisabled]  = null;
            notHotAppliableCtrls[_cmbEvictionPolicy] = null;    
        }

    protected override void OnCacheStatusModified(Config.Dom.CacheServerConfig settings)
    {
            // A running cache disables every registered control, and a stopped one re-enables
            // them.
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                {
                    ((Control)ide.Key).Enabled = !settings.IsRunning;
                }
            }       
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
        ((System.ComponentModel.ISupportInitialize)(this._nudEvictionRatio)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._nudCleanInterval)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._nudCleanPercent)).BeginInit();
        this.SuspendLayout();
        // 
        // _lblExpiration
        // 
        this._lblExpiration.Size = new System.Drawing.Size(500, 13);
        // 
        // _lblEviction
        // 
        this._lblEviction.Size = new System.Drawing.Size(500, 26);
        // 
        // _nudEvictionRatio
        // 
        this._nudEvictionRatio.Location = new System.Drawing.Point(144, 108);
        this._nudEvictionRatio.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this._nudEvictionRatio.TabIndex = 1;
        this.toolTip.SetToolTip(this._nudEvictionRatio, "Specifies the percentage of items removed to make space for new items. A value of" +
                " 10 means that the cache size is reduced by 10% and items are evicted based upo" +
                "n the policy.");
        this._nudEvictionRatio.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
        // 
        // _cmbEvictionPolicy
        // 
        this._cmbEvictionPolicy.Location = new System.Drawing.Point(144, 56);
        this.toolTip.SetToolTip(this._cmbEvictionPolicy, "Specifies the item eviction strategy.");
        // 
        // _lblPriority
        // 
        this._lblPriority.Location = new System.Drawing.Point(6, 86);
        // 
        // _nudCleanInterval
        // 
        this._nudCleanInterval.Location = new System.Drawing.Point(144, 43);
        this._nudCleanInterval.TabIndex = 0;
        this.toolTip.SetToolTip(this._nudCleanInterval, "Specified the time in seconds between consecutive cleans.");
        this._nudCleanInterval.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
        // 
        // _cmbDefaultPriority
        // 
        this._cmbDefaultPriority.Location = new System.Drawing.Point(144, 82);
        this.toolTip.SetToolTip(this._cmbDefaultPriority, "Specifies the default priority of items for priority based eviction.");
        // 
        // label15
        // 
        this.label15.Location = new System.Drawing.Point(280, 43);
        // 
        // _nudCleanPercent
        // 
        this._nudCleanPercent.Location = new System.Drawing.Point(240, 43);
        this._nudCleanPercent.TabIndex = 1;
        this._nudCleanPercent.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
        // 
        // _lblEvictPolicy
        // 
        this._lblEvictPolicy.Location = new System.Drawing.Point(6, 60);
        // 
        // _lblEvictPct
        // 
        this._lblEvictPct.Location = new System.Drawing.Point(6, 113);
        // 
        // _chkEvictionDisabled
        // 
        this._chkEvictionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._chkEvictionDisabled.Location = new System.Drawing.Point(144, 135);
        this._chkEvictionDisabled.Size = new System.Drawing.Size(123, 24);
        this._chkEvictionDisabled.TabIndex = 2;
        this._chkEvictionDisabled.Text = "Turn off Eviction.";
        // 
        // ClusterEvictionCfgControl
        // 
        this.Name = "ClusterEvictionCfgControl";
        ((System.ComponentModel.ISupportInitialize)(this._nudEvictionRatio)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._nudCleanInterval)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._nudCleanPercent)).EndInit();
        this.ResumeLayout(false);

    }


    public override void SaveSettings()
    {
      base.SaveSettings();
    }

    public override void LoadNewSettings()
    {
      base.LoadNewSettings();
    }

    private void NumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      NumericUpDown nud = (NumericUpDown)sender;
      // Clamps rather than cancelling validation, so focus can still leave the field: an eviction
      // ratio of 0 becomes the minimum, 1.
      if (nud.Value > nud.Maximum)
        nud.Value = nud.Maximum;
      else if (nud.Value < nud.Minimum)
        nud.Value = nud.Minimum;
    }

    public override void ResetSettings(CacheServerConfig cacheSettings)
    {
      base.ResetSettings(cacheSettings);
    }

    public override void ValidateUserInput() { }

   
  }
}
